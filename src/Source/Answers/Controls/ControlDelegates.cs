/*
 * Declares a delegate that takes only a sender object and returns nothing.
 */
using Answers.Controls;

namespace Answers.Controls
{
    public delegate void SearchResultsCloseForm(object sender);
}
