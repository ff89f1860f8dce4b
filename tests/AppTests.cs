/*
 * Runs the example program as a separate dotnet process and drives it as a user would, writing
 * commands to its standard input and reading the screens it prints. Each test gets its own
 * temporary settings folder through ISOLATED_STORAGE, so it starts with no saved holiday unless
 * Save writes one. Run splits the output at the ---- separators into screens. The facts check
 * those screens for the countdown, the set-date page's saving and error messages, and the About
 * page.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace HolidayCountdown.Tests
{
    public class AppTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a new, empty folder.
        /// </summary>
        private readonly string storage = Directory.CreateTempSubdirectory().FullName;

        /// <summary>
        /// Deletes the folder recursively, including any settings file the app or Save wrote.
        /// </summary>
        public void Dispose() => Directory.Delete(storage, true);

        /// <summary>
        /// Starts the app through example/ as a user does, types the commands, waits, then ends the
        /// input; returns the screens that the app printed.
        /// </summary>
        private string[] Run(string commands, int waitMilliseconds = 0)
        {
            // Starts the example.dll built beside the test assembly.
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            // Points the settings stub at the temporary folder instead of the folder under local
            // application data.
            start.Environment["ISOLATED_STORAGE"] = storage;
            using var app = Process.Start(start);
            // Reading starts before any input is written, so the child cannot stall on a full
            // output pipe while the test is still writing.
            var output = app.StandardOutput.ReadToEndAsync();
            app.StandardInput.Write(commands);
            app.StandardInput.Flush();
            // Input stays open during the wait, so the device keeps ticking timers and printing
            // changed screens; closing it then ends the run.
            Thread.Sleep(waitMilliseconds);
            app.StandardInput.Close();
            app.WaitForExit();
            // The device returns 1 when an exception goes unhandled, including one from Closing,
            // so 0 means the whole run succeeded.
            Assert.Equal(0, app.ExitCode);
            // Every screen ends in ----, so the split leaves an empty last piece that [..^1]
            // drops: "a\n----\nb\n----\n" gives two screens.
            return output.Result.Split("----\n")[..^1];
        }

        /// <summary>
        /// Writes one line in the settings stub's format, key, type and round-trip text separated
        /// by tabs, replacing any saved file.
        /// </summary>
        private void Save(DateTime holiday) =>
            File.WriteAllText(Path.Combine(storage, "ApplicationSettings"), "Holiday\tSystem.DateTime\t" + holiday.ToString("o"));

        /// <summary>
        /// The first "N Seconds" on the screen, or "" when there is none.
        /// </summary>
        private static string Seconds(string screen) => Regex.Match(screen, @"\d+ Seconds").Value;

        [Fact]
        public void MainPageCountsDownToTheSavedHoliday()
        {
            // With no input, only the first screen prints; splitting at '\n' leaves a trailing "",
            // which the last expected entry matches.
            var lines = Run("")[0].Split('\n');
            Assert.Equal(new[] { "HOLIDAY COUNTDOWN", "countdown", "Today's date" }, lines[..3]);
            Assert.InRange(DateTime.Parse(lines[3]), DateTime.Now.AddMinutes(-1), DateTime.Now);
            Assert.Equal(new[] { "Please Set your Holiday start date...", "[Holiday Countdown]", "menu: Set holiday start date", "menu: About", "" }, lines[4..]);

            // Three days and five hours ahead, minus the moments before the app computes it, reads
            // as 3 Days 4 Hours 59 Minutes.
            Save(DateTime.Now.AddDays(3).AddHours(5));
            // The 1500 ms wait lets the timer tick at least once, so a later screen shows a
            // different seconds count.
            var screens = Run("", 1500);
            Assert.Contains("\n3 Days\n4 Hours\n59 Minutes\n", screens[0]);
            Assert.NotEqual(Seconds(screens[0]), Seconds(screens[^1]));

            Save(DateTime.Now.AddDays(-1));
            Assert.Contains("\nEnjoy your holiday\n", Run("")[0]);
        }

        [Fact]
        public void SetHolidayStartDateIsSavedAndCountedDown()
        {
            var day = DateTime.Today.AddDays(3);
            // The holiday is 14:30 three days on; if now is 10:00, that is 3 days 4.5 hours, so "3
            // Days" is expected.
            var screens = Run($"menu Set holiday start date\npick dtweddingdate {day:yyyy-MM-dd}\ntype txtHour 14\ntype txtminute 30\ntap Set\ntap Return\n", 1200);
            Assert.Contains(screens, s => s.Contains("\nHoliday Start Date Successfully set, Return to main screen\n"));
            Assert.Contains($"\n{(day.AddHours(14.5) - DateTime.Now).Days} Days\n", screens[^1]);

            // A second run reads the saved settings: the first screen counts down, and the set
            // page shows the saved date and time filled in.
            screens = Run("menu Set holiday start date\n");
            Assert.Contains(" Days\n", screens[0]);
            Assert.Contains($"\ndtweddingdate: {day:yyyy-MM-dd}\nHour (0-23)\ntxtHour: 14\nMinute (0-59)\ntxtminute: 30\n", screens[1]);
        }

        [Fact]
        public void SetShowsEachMistakeAndSavesNothing()
        {
            // Distinct keeps each message at its first appearance, so the expected array also
            // checks the order in which errors first show; screens with no Error line give "" and
            // are dropped.
            var screens = Run("menu Set holiday start date\ntap Set\ntype txtHour 12a\ntap Set\ntype txtminute 30\ntap Set\n" +
                "type txtHour 10\ntype txtminute x\ntap Set\ntype txtminute 30\ntype txtHour 24\ntap Set\n" +
                $"type txtHour 10\ntype txtminute 60\ntap Set\ntype txtminute 30\ntap Set\npick dtweddingdate {DateTime.Today:yyyy-MM-dd}\ntype txtHour 0\ntype txtminute 0\ntap Set\n");
            Assert.Equal(new[]
            {
                "Please enter an Hour(0-23)", "Please enter a Minute (0-59)", "Can't convert hour to a number",
                "Can't convert minute to a number", "Not a valid Hour, It should be between 0 and 23",
                "Not a valid minute, It should be between 0 and 59", "Please select a Holiday Start date",
                "Holiday Start Date must be greater than today"
            }, screens.Select(s => Regex.Match(s, "Error: (.*)").Groups[1].Value).Where(m => m != "").Distinct());
            // No settings file exists, so none of the attempts above saved anything.
            Assert.False(File.Exists(Path.Combine(storage, "ApplicationSettings")));

            Save(DateTime.Today.AddHours(23).AddMinutes(59));
            var saved = File.ReadAllText(Path.Combine(storage, "ApplicationSettings"));
            // No date is picked here; 0:00 on the date the page shows is not later than now, so
            // Set must fail and leave the saved file as it was.
            screens = Run("menu Set holiday start date\ntype txtHour 0\ntype txtminute 0\ntap Set\n");
            Assert.Contains("\nError: Holiday Start Date must be greater than today\n", screens[^1]);
            Assert.Equal(saved, File.ReadAllText(Path.Combine(storage, "ApplicationSettings")));
        }

        [Fact]
        public void AboutOpensFromTheMenuAndReturns()
        {
            // The last printed screen must be the main page's, so the trailing back and menu About
            // must not leave another page showing.
            var screens = Run("menu About\ntap Return\nback\nmenu About\n");
            Assert.Contains("HOLIDAY COUNTDOWN\nabout\nCounts down the time left until your holiday starts.\n[Return]\n", screens);
            Assert.Contains("\ncountdown\n", screens[^1]);
        }
    }
}
