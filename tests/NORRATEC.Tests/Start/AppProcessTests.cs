/*
 * Runs the built app as its own dotnet process against an in-process backend, with the app's data
 * kept in a fresh temporary folder. The test reads the first line the app writes, checks that the
 * process stays alive, then closes standard input and expects exit code 0 with nothing on standard
 * error. The finally block kills the whole process tree if it is still running and removes the
 * data folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Backend;
using NORRATEC.Start;
using Xunit;

namespace NORRATEC.Tests.Start
{
    public class AppProcessTests
    {
        [Fact]
        public async Task The_built_app_shows_its_start_page_and_runs_until_its_input_closes()
        {
            // Port 0 lets the OS choose a free loopback port, so the real address is read back
            // through BackendServer.Address below.
            await using var backend = BackendServer.Start("http://127.0.0.1:0");
            var dataFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "norratec-app-" + Guid.NewGuid().ToString("N"))).FullName;
            var start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "NORRATEC.App.dll")}\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            start.Environment[AppSecrets.ApiUrlVariable] = BackendServer.Address(backend) + "/api/";
            start.Environment["XDG_DATA_HOME"] = dataFolder;

            using var app = Process.Start(start);
            try
            {
                var firstLine = await app.StandardOutput.ReadLineAsync().WaitAsync(TimeSpan.FromSeconds(60));
                Assert.Equal("Showing StartPage: Welcome", firstLine);
                // The half-second pause shows the app does not exit just after it shows its page,
                // but only once its input closes.
                await Task.Delay(500);
                Assert.False(app.HasExited);

                app.StandardInput.Close();
                await app.WaitForExitAsync().WaitAsync(TimeSpan.FromSeconds(30));
                Assert.Equal(0, app.ExitCode);
                Assert.Equal(string.Empty, await app.StandardError.ReadToEndAsync());
            }
            finally
            {
                if (!app.HasExited)
                    app.Kill(true);
                Directory.Delete(dataFolder, true);
            }
        }
    }
}
