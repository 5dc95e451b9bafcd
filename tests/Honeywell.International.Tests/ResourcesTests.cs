/*
 * Tests the Resources class: loading .resources sets from a folder, falling back from a culture
 * set to the neutral set, formatting strings, reading images and icons, and formatting dates and
 * numbers by culture. They also cover reading the product culture and RC folder from the registry,
 * and logging failures to the event log. The static constructor builds the folder, the redirected
 * registry and event log, and both resource sets once. After each test, Dispose restores the
 * culture and deletes the registry keys the test created.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using Microsoft.Win32;
using Xunit;

namespace Honeywell.International.Tests
{
	// Each test makes its own .resources files, registry (MONO_REGISTRY_PATH) and event log (MONO_EVENTLOG_TYPE) in a temporary folder.
	public class ResourcesTests : IDisposable
	{
		/// <summary>
		/// The Guid keeps each run's folder apart, so files left by an earlier run are never read.
		/// </summary>
		static readonly string Dir = Path.Combine(Path.GetTempPath(), "Honeywell.International.Tests." + Guid.NewGuid());
		const string CulturePath = @"SOFTWARE\Honeywell\International\LangID\EPKSCultureName";
		/// <summary>
		/// Captured when each test instance is built, so Dispose can undo the culture changes made
		/// by the tests.
		/// </summary>
		readonly CultureInfo culture = CultureInfo.CurrentCulture;

		/// <summary>
		/// The environment variables are set before any test opens the registry or event log.
		/// </summary>
		static ResourcesTests()
		{
			Directory.CreateDirectory(Dir);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "registry"));
			Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(Dir, "eventlog"));
			Write("T.resources", "Hello");
			Write("T.de-DE.resources", "Hallo");
		}

		/// <summary>
		/// Both sets hold the same four aliases and differ only in "Hello", so a test can tell
		/// which set answered.
		/// </summary>
		static void Write(string file, string hello)
		{
			using (ResourceWriter writer = new ResourceWriter(Path.Combine(Dir, file)))
			{
				writer.AddResource("Hello", hello);
				writer.AddResource("Fmt", "{0} and {1}");
				writer.AddResource("Pic", new Bitmap(3, 2));
				writer.AddResource("Ico", SystemIcons.Application);
			}
		}

		/// <summary>
		/// Returns the newest Application entry, which is the one Resources wrote during the call
		/// just before.
		/// </summary>
		static EventLogEntry LastEntry()
		{
			EventLogEntryCollection entries = new EventLog("Application").Entries;
			return entries[entries.Count - 1];
		}

		/// <summary>
		/// The false argument means no exception is thrown when a test created no keys.
		/// </summary>
		public void Dispose()
		{
			CultureInfo.CurrentCulture = culture;
			Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Honeywell", false);
		}

		[Fact]
		public void LoadResourceFile_opens_the_set_or_logs_under_EventSource()
		{
			Resources resources = new Resources();
			Assert.True(resources.LoadResourceFile("T", Dir));
			Assert.Equal("Hello", resources.getString("Hello"));
			resources.EventSource = "Honeywell.International.Tests";
			// A null base name makes LoadResourceFile return false and log under EventSource,
			// while the constructor throws instead.
			Assert.False(resources.LoadResourceFile(null, Dir));
			Assert.Equal("Honeywell.International.Tests", LastEntry().Source);
			Assert.Throws<ArgumentNullException>(() => new Resources(null, Dir));
		}

		[Fact]
		public void Strings_come_from_the_culture_set_else_the_neutral_one()
		{
			Resources resources = new Resources("T", Dir);
			// de-DE has its own set, but fr-FR has none, so the French lookup falls back to
			// T.resources.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			Assert.Equal("Hallo", resources.getString("Hello"));
			CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
			Assert.Equal("Hello", resources.GetLocalizedString("Hello"));
		}

		[Fact]
		public void Missing_alias_throws_and_logs_the_alias_and_file()
		{
			Resources resources = new Resources("T", Dir);
			Assert.Throws<ArgumentNullException>(() => resources.getString("Nope"));
			EventLogEntry entry = LastEntry();
			Assert.Equal(EventLogEntryType.Error, entry.EntryType);
			Assert.Contains("'Nope'", entry.Message);
			// The logged path is the folder and the base name joined with a backslash.
			Assert.Contains(Dir + "\\T", entry.Message);
			Assert.Throws<ArgumentNullException>(() => resources.getString("Nope", "a"));
			Assert.Throws<ArgumentNullException>(() => resources.GetLocalizedImage("Nope"));
			Assert.Contains("'Nope'", LastEntry().Message);
		}

		[Fact]
		public void Format_strings_take_the_strings_or_log_too_few()
		{
			Resources resources = new Resources("T", Dir);
			Assert.Equal("a and b", resources.getString("Fmt", "a", "b"));
			// "{0} and {1}" given one string fails, and the failure is logged before the exception
			// reaches the caller.
			Assert.Throws<FormatException>(() => resources.getString("Fmt", "a"));
			Assert.Contains("Not enough strings", LastEntry().Message);
		}

		[Fact]
		public void Images_and_icons_come_by_alias()
		{
			Resources resources = new Resources("T", Dir);
			Assert.Equal(new Size(3, 2), resources.GetLocalizedImage("Pic").Size);
			Assert.Equal(SystemIcons.Application.Size, resources.GetLocalizedICon("Ico").Size);
		}

		[Fact]
		public void Dates_times_and_numbers_follow_the_current_culture()
		{
			Resources resources = new Resources();
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			Assert.Equal("1,234,567.89", resources.GetLocalizedNumberFormat(1234567.891));
			CultureInfo fr = new CultureInfo("fr-FR");
			CultureInfo.CurrentCulture = fr;
			// 1234567.891 is rounded to two decimals and grouped in threes; the group separator is
			// read from the culture, not hard-coded.
			Assert.Equal("1" + fr.NumberFormat.NumberGroupSeparator + "234" + fr.NumberFormat.NumberGroupSeparator + "567,89", resources.GetLocalizedNumberFormat(1234567.891));
			Assert.Equal(DateTime.Today, DateTime.ParseExact(resources.GetLocalizedDate(), "D", fr));
			// Only checks that the result parses with the culture's long time pattern.
			DateTime.ParseExact(resources.GetLocalizedTime(), "T", fr);
		}

		[Fact]
		public void Product_culture_comes_from_the_registry_else_the_current_one()
		{
			Resources resources = new Resources();
			CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
			// With no CultureName value in the registry, the current fr-FR culture gives FRA; once
			// de-DE is stored, it gives DEU.
			Assert.Equal("FRA", resources.GetThreeLetterLocaleName());
			Registry.LocalMachine.CreateSubKey(CulturePath).SetValue("CultureName", "de-DE");
			Assert.Equal("de-DE", resources.GetCurrentCultureInfo().Name);
			Assert.Equal("DEU", resources.GetThreeLetterLocaleName());
		}

		[Fact]
		public void RC_folder_comes_from_the_install_info()
		{
			Resources resources = new Resources();
			// Null while the InstallInfo key is missing; an empty key gives a fixed default
			// folder.
			Assert.Null(resources.GetAbsoluteDirPath());
			RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Honeywell\TPS50\InstallInfo");
			Assert.Equal(@"C:\Program Files\Honeywell\Experion PKS\Engineering Tools\RC", resources.GetAbsoluteDirPath());
			Registry.LocalMachine.CreateSubKey(CulturePath).SetValue("CultureName", "de-DE");
			key.SetValue("InstallDrive", "D:");
			key.SetValue("InstallDir", @"\Honeywell");
			// The path is built from drive, directory, RC and the three-letter name of the
			// registry culture: D: + \Honeywell + \RC\DEU.
			Assert.Equal(@"D:\Honeywell\RC\DEU", resources.GetAbsoluteDirPath());
		}
	}
}
