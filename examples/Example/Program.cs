using System;
using System.IO;
using Honeywell.International;

namespace Example
{
	// Prints the strings of RC/Example*.resources beside it, then the locale's date, time and number and what the registry gives.
	class Program
	{
		static void Main(string[] args)
		{
			// Resources are looked up in the RC folder beside the executable, not in the working
			// directory.
			Resources resources = new Resources("Example", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RC"));
			Console.WriteLine(resources.GetLocalizedString("Welcome"));
			Console.WriteLine(resources.getString("Greeting", args.Length > 0 ? args[0] : resources.getString("DefaultName")));
			Console.WriteLine(resources.getString("Today", resources.GetLocalizedDate(), resources.GetLocalizedTime()));
			Console.WriteLine(resources.getString("Number", resources.GetLocalizedNumberFormat(1234567.891)));
			Console.WriteLine(resources.getString("Culture", resources.GetCurrentCultureInfo().Name, resources.GetThreeLetterLocaleName()));
			// GetAbsoluteDirPath gives null when the install info is absent, so a dash is printed
			// instead.
			Console.WriteLine(resources.getString("Folder", resources.GetAbsoluteDirPath() ?? "-"));
		}
	}
}
