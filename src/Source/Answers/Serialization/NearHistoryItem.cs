/*
 * Holds a NEAR search location as city, state and zip, and turns it into and back from a
 * pipe-joined string: ToString writes City|State|Zip and DeserializeThis splits such a string into
 * a new instance.
 */
using System;
using System.Text;
using FENBENIXShared.Data;

namespace Answers.Controls
{
	/// <summary>
	/// Location of a NEAR search
	/// </summary>
	internal class NearHistoryItem : IDeserializeAnything
	{
		#region Member Variables

		public string City = string.Empty;
		public string State = string.Empty;
		public string Zip = string.Empty;

		#endregion


		#region Constructors

		public NearHistoryItem()
		{
		}

		#endregion


		#region Member Methods

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append(City);
			sb.Append("|");
			sb.Append(State);
			sb.Append("|");
			sb.Append(Zip);

			return sb.ToString();
		}

		#endregion


		#region IDeserializeAnything Members

		public object DeserializeThis(string data)
		{
			NearHistoryItem near = new NearHistoryItem();

			char[] sepArray = new char[1];
			sepArray[0] = '|';
			// A field that contains | shifts the fields after it; fewer than three parts makes
			// arr[2] throw IndexOutOfRangeException, and parts beyond the third are ignored.
			String[] arr = data.Split(sepArray);

			near.City = arr[0];
			near.State = arr[1];
			near.Zip = arr[2];

			return near;
		}

		#endregion
	}
}
