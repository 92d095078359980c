/*
 * Tests how the plug-in chooses the default pin type: from the pin database and from the user's
 * last choice, which is stored in the user settings file under ApplicationSettingsProviderCAD and
 * read back by LastSelectedPin. The theory covers each way the database or the default pin can be
 * unusable and checks the message and the abort text printed to the console. The last test lets a
 * simulated pin not fit and walks the user through choosing another.
 */
using System;
using System.IO;
using System.Linq;
using DentalConfig;
using DentalConfig.ScanManager.Model;
using DentalScanner;
using Xunit;

namespace DentalScannerPRIDENEX.Tests
{
	public class PinTypeTests
	{
		private static string LastSelectedPin() => (string)Setting.QueryUserConfigFile(ConfigBase.ApplicationSettings.UserSettingsFileFullName, "ApplicationSettingsProviderCAD", "PRIDENEXLastSelectedPinTypeId", typeof(string), out _);

		[Fact]
		public void DefaultPinComesFromTheDatabaseAndTheUsersLastChoice()
		{
			using (TestHost host = new TestHost())
			{
				// With no stored choice the pin comes from the database, and reading it also
				// stores it as the last choice.
				Assert.Equal("AA", host.Scanner.DefaultPinType.PinType);
				Assert.Equal("AA", LastSelectedPin());
			}
			using (TestHost host = new TestHost())
			{
				// A choice stored before DefaultPinType is read wins over the database default.
				Setting setting = new Setting("PRIDENEXLastSelectedPinTypeId", null) { CurrentValue = "B" };
				setting.ApplySetting(out _);
				Assert.Equal("B", host.Scanner.DefaultPinType.PinType);
			}
		}

		[Theory]
		[InlineData("missing.xml", null, "pridenexNoValidPinDatabaseFileExists")]
		[InlineData("unreadable.xml", "<TactilePinInfoDatabase>", "pridenexLoadFromFilePinDatabaseError")]
		[InlineData("empty.xml", "<TactilePinInfoDatabase/>", "pridenexPinDatabaseEmpty")]
		[InlineData("pin-database.xml", null, "pridenexDefaultPinTypeNotFoundInDatabase ZZ")]
		public void UnusableDatabaseOrPinShowsItsMessageAndCancels(string file, string content, string message)
		{
			using (TestHost host = new TestHost())
			{
				// The file goes into the plug-in's config folder. With null content nothing is
				// written: missing.xml then does not exist, and pin-database.xml is the database
				// already there, which lacks the default pin ZZ. That is why its message ends in
				// "ZZ".
				string path = Path.Combine(host.Scanner.ScannerDir, "config", file);
				if (content != null)
				{
					File.WriteAllText(path, content);
				}
				TestHost.Settings.DentalScanner_PRIDENEX_PinDatabaseFile = file;
				TestHost.Settings.DentalScanner_PRIDENEX_DefaultPinType = "ZZ";
				StringWriter output = TestHost.CaptureConsole();
				try
				{
					Assert.Throws<ScannerUserCancelException>(() => host.Scanner.DefaultPinType);
				}
				finally
				{
					// Files written by the test are deleted even when the assertion fails, so they
					// do not affect later runs.
					if (content != null)
					{
						File.Delete(path);
					}
				}
				Assert.Contains(message, output.ToString());
				Assert.Contains("pridenexOperationWillBeAborted", output.ToString());
			}
		}

		[Fact]
		public void PinThatDoesNotFitIsChangedByTheUserAndTheJobReruns()
		{
			using (TestHost host = new TestHost())
			{
				host.AttachAndWaitUntilReady();
				Environment.SetEnvironmentVariable("PRIDENEX_SIMULATED_PIN_TYPE", "AB");
				StringWriter output = TestHost.CaptureConsole();
				// Pick point; Cancel keeps AA, which does not fit again; Ok with the second pin (AB).
				TestHost.Answer(0, 1, 0, 0, 0, 1, 0);
				DentalScanDescription description = host.Scan(ScanModelType.Preparation, 11);
				Assert.Null(description.errorException);
				// The select-pin dialog appears twice, once for the Cancel and once for the Ok.
				// Afterwards the default pin, the scanning pin and the stored choice are all AB,
				// and one scan results.
				Assert.Equal(2, output.ToString().Split('\n').Count(line => line.Contains("pridenexSelectPinType")));
				Assert.Equal("AB", host.Scanner.DefaultPinType.PinType);
				Assert.Equal("AB", host.Scanner.CurrentScanningPinType.PinType);
				Assert.Equal("AB", LastSelectedPin());
				Assert.Single(host.Scanner.CurrentRawModels);
			}
		}
	}
}
