// Stand-in for the Windows Mobile device's phone and contacts store:
// prints what the program asked the device to do.
using System;

namespace FENBENIXShared.Miscellaneous
{
	public class DevicePhone
	{
		public static void Talk(string phoneNumber)
		{
			Console.WriteLine("phone: dial {0}", phoneNumber);
		}
	}

	public class DeviceContacts
	{
		public static void Add(string business, string last, string first, string address1,
			string city, string state, string zip, string phone)
		{
			Console.WriteLine("contacts: add {0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}",
				business, last, first, address1, city, state, zip, phone);
		}
	}
}
