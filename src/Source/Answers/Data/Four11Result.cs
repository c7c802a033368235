/*
 * Holds one directory search result as a set of public string fields and builds display and
 * sharing text from them. Name, Address1 and Address2 join the non-empty fields with separators.
 * The three ISupportShareContent methods build SMS and e-mail text from those values.
 */
using System;
using FENBENIXShared.Data;
using FENBENIXShared.Interfaces;

namespace Answers.Data
{
	/// <summary>
	/// Summary description for Four11Result.
	/// </summary>
	public class Four11Result : ISupportShareContent
	{
		public string	Units = String.Empty;
		public string	BusinessName = String.Empty;
		/// <summary>
		/// The string fields start empty rather than null, which the Length and String.Empty checks
		/// below rely on; Name reads BusinessName.Length, which throws if BusinessName is set to
		/// null.
		/// </summary>
		public string	FirstName = String.Empty;
		public string	LastName = String.Empty;
		public string	HouseNum = String.Empty;
		public string	Street = String.Empty;
		public string	City = String.Empty;
		public string	State = String.Empty;
		public string	Country = String.Empty;
		public string	Zip = String.Empty;
		public string	Phone = String.Empty;
		public string	Distance = String.Empty;
		public bool 	Recommended;

		public string Name
		{
			// A non-empty business name wins; otherwise the result is "Last, First", so a record
			// with no names at all gives just ", ".
			get
			{
				if (BusinessName.Length > 0)
					return BusinessName;
				else
					return LastName + ", " + FirstName;
			}
		}
		public string Address1
		{
			get
			{
				string ret = String.Empty;
				if (HouseNum != String.Empty)
					ret += HouseNum;
				if (Street != String.Empty)
				{
					if (ret != String.Empty)
						ret += " ";
					ret += Street;
				}

				return ret.Trim();
			}
		}
		public string Address2
		{
			get
			{
				string ret = String.Empty;
				// Example: City "Springfield", State "IL", Zip "62701" gives "Springfield, IL
				// 62701"; with only Zip set it gives "62701", because a separator is added only
				// after existing text.
				if (City != String.Empty)
					ret += City;
				if (State != String.Empty)
				{
					if (ret != String.Empty)
						ret += ", ";
					ret += State;
				}
				if (Zip != String.Empty)
				{
					if (ret != String.Empty)
						ret += " ";
					ret += Zip;
				}

				return ret.Trim();
			}
		}
		public string ProvideSmsMessage()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			// The literal <Name> and <Message> markers are left in the text as written.
			sb.Append("<Name> has sent you a Pocket Express Search Result: ");
			sb.Append(this.Name);
			sb.Append(" - ");
			sb.Append(this.Address1);
			sb.Append(" ");
			sb.Append(this.Address2);
			sb.Append(" - ");
			sb.Append(this.Phone);
			sb.Append(" - <Message>");
			sb.Append(SharedStrings.SMSTagLine);

			return sb.ToString();
		}
		public string ProvideEmailSubject()
		{
			return "Pocket Express Search Result";
		}
		public string ProvideEmailBody()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			sb.Append("<Name> has sent you a Pocket Express Search Result: ");
			sb.Append("\n\n\n");
			sb.Append("<Message>");
			sb.Append(this.Name);
			sb.Append("\n");
			sb.Append(this.Address1);
			sb.Append("\n");
			sb.Append(this.Address2);
			sb.Append("\n");
			sb.Append(this.Phone);
			sb.Append("\n\n");
			sb.Append(SharedStrings.EmailTagLine);

			return sb.ToString();
		}
	}
}
