using Xunit;

namespace Lockdown.Tests
{
    public class CommandLineArgumentsTests
    {
        [Fact]
        public void ReadsTheFileNameAndSwitchesAsTheStartReadsThem()
        {
            // MainWindow.ParseParameters reads Environment.GetCommandLineArgs(): the program first.
            var parameters = new RenmeRen.Common.CommandLineArguments(new[] { "branolix.Lockdown.exe", "kiosk.xml", "/user:kiosk", "/apply" });
            Assert.Equal(2, parameters.Count);
            Assert.Equal("kiosk.xml", parameters.GetParameterFromIndex(1).Key);
            Assert.Equal(1, new RenmeRen.Common.CommandLineArguments(new[] { "branolix.Lockdown.exe", "/user:kiosk" }).Count);
            // "/user:kiosk" splits at the colon into key and value. A switch without a value reads
            // as an empty string, keys ignore case, and an absent or null key gives null.
            Assert.Equal("kiosk", parameters["/user"]);
            Assert.Equal(string.Empty, parameters["/APPLY"]);
            Assert.Null(parameters["/silent"]);
            Assert.Null(parameters[null]);

            // LockdownApp.ParseCommandLine reads e.Args, where the file comes first.
            var arguments = new branolix.m.Common.CommandLineArguments(new[] { "kiosk.xml", "-user=guest" });
            Assert.Equal("kiosk.xml", arguments.GetParameterFromIndex(0).Key);
            // "-user=guest" splits at the equals sign.
            Assert.Equal("guest", arguments["-user"]);
            // A positional entry is not a key, so looking it up by its text gives null.
            Assert.Null(arguments["kiosk.xml"]);
        }
    }
}
