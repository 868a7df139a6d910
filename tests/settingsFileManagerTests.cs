/*
 * Exercises settingsFileManager against the real settings.ini in the test's base directory. The
 * tests cover the defaults of a new file, replacing and appending with setProperty, fallbacks for
 * invalid values, and creation of the file on first read. Each test sets up the file itself first,
 * so none depends on another test's leftovers.
 */
using System;
using System.IO;
using System.Linq;
using MD5CHECKSUM2.mSettings;
using Xunit;

namespace MD5CHECKSUM2.Tests
{
    // settings.ini lives in the base directory, so these tests stay in one class and don't run at once
    public class settingsFileManagerTests
    {
        /// <summary>
        /// Built the same way as in settingsFileManager, so both point at the same file.
        /// </summary>
        private static readonly string settingsPath = AppDomain.CurrentDomain.BaseDirectory + "\\" + settingsFileManager.fileName;

        private static object read(settingsFileManager.mSettings setting)
        {
            return settingsFileManager.getPropertyFromFile(setting);
        }

        [Fact]
        public void newFileHoldsFreeEditionDefaults()
        {
            settingsFileManager.createNewSettingsFile();

            Assert.Equal("TEXT", read(settingsFileManager.mSettings.SelectedInputType));
            Assert.Equal("", read(settingsFileManager.mSettings.SelectedItemInput));
            Assert.Equal(true, read(settingsFileManager.mSettings.IsMD5Checked));
            Assert.Equal(false, read(settingsFileManager.mSettings.IsSHA1Checked));
            Assert.Equal(true, read(settingsFileManager.mSettings.IsSaveLastInputs));
            Assert.Equal(false, read(settingsFileManager.mSettings.KeepOnTop));
            Assert.Equal("default", read(settingsFileManager.mSettings.windowState));
            string text = File.ReadAllText(settingsPath);
            // Booleans are written with ToString, which gives the capitalised False. The five
            // extra flags are absent because isFreeVersion is true.
            Assert.Contains("IsCRC32Checked=False", text);
            Assert.DoesNotContain("IsMD4Checked", text);
            Assert.DoesNotContain("IsTigerChecked", text);
        }

        [Fact]
        public void setPropertyReplacesOrAppends()
        {
            settingsFileManager.createNewSettingsFile();

            // windowState is already in the file, so it is rewritten; IsMD4Checked isn't, so it is
            // appended at the end.
            settingsFileManager.setProperty(settingsFileManager.mSettings.windowState, "topright");
            settingsFileManager.setProperty(settingsFileManager.mSettings.IsMD4Checked, true);

            Assert.Equal("topright", read(settingsFileManager.mSettings.windowState));
            Assert.Equal(true, read(settingsFileManager.mSettings.IsMD4Checked));
            string[] lines = File.ReadAllLines(settingsPath);
            Assert.Single(lines, l => l.StartsWith("windowState="));
            // Blank lines are skipped because the append adds a line break before the new entry.
            Assert.Equal("IsMD4Checked=True", lines.Last(l => l.Trim() != ""));
        }

        [Fact]
        public void badValuesFallBackToDefaults()
        {
            // Each value fails its check and IsMD5Checked has no line at all, so every read takes
            // its fallback.
            File.WriteAllText(settingsPath, "SelectedInputType=DISK\r\nwindowState=sideways\r\nKeepOnTop=maybe\r\n");

            Assert.Equal("FILE", read(settingsFileManager.mSettings.SelectedInputType));
            Assert.Equal("default", read(settingsFileManager.mSettings.windowState));
            Assert.Equal(false, read(settingsFileManager.mSettings.KeepOnTop));
            Assert.Equal(true, read(settingsFileManager.mSettings.IsMD5Checked));
        }

        [Fact]
        public void missingFileIsMadeOnFirstRead()
        {
            File.Delete(settingsPath);

            // The true value comes from the newly written file; an absent line would have given
            // false.
            Assert.Equal(true, read(settingsFileManager.mSettings.IsSaveLastInputs));
            Assert.True(File.Exists(settingsPath));
        }
    }
}
