/*
 * Checks OptionModel against a fixed INI sample: reading listed keys, splitting a resolution into
 * viewport sizes, and rewriting and saving values. Load reads each sample from a fresh temporary
 * folder. The save test writes under the test output's system folder and reloads that file to
 * confirm that a second save changes nothing.
 */
using System;
using System.IO;
using UpdaterWPF.Options;
using Xunit;

namespace UpdaterWPF.Tests
{
    public class OptionModelTests
    {
        // A repeated key, a key ending in another key's name, and a last line without a line break.
        private const string Sample = "[Option]\r\nGamePlayViewportX=1280\r\nGamePlayViewportY=720\r\nPartyLooting=0\r\nAntiAliasing=0\r\nMaxAntiAliasing=8\r\nPartyLooting=1\r\nStartupFullScreen=0\r\nIsKeepMinFrameRate=1";

        /// <summary>
        /// The file is deleted before the folder because Directory.Delete without recursion fails
        /// on a non-empty folder.
        /// </summary>
        private static OptionModel Load(string text)
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(folder + "\\Option.ini", text);
            OptionModel model = new OptionModel();
            model.GetOptionData(folder);
            File.Delete(folder + "\\Option.ini");
            Directory.Delete(folder);
            return model;
        }

        [Fact]
        public void GetOptionDataReadsListedKeysUpToTheLastLine()
        {
            OptionModel model = Load(Sample);

            // Text keeps the raw file, so the sample's missing final line break must survive.
            Assert.Equal(Sample, model.Text);
            Assert.Equal("1280", model.GamePlayViewportX);
            Assert.Equal("720", model.GamePlayViewportY);
            // PartyLooting appears twice and the later value is expected, while AntiAliasing stays
            // 0 despite MaxAntiAliasing=8.
            Assert.Equal("1", model.PartyLooting);
            Assert.Equal("0", model.AntiAliasing);
            Assert.Equal("0", model.StartupFullScreen);
            Assert.Equal("1", model.IsKeepMinFrameRate);
        }

        [Fact]
        public void GetViewPortsSplitsResolutionOrKeepsOldValues()
        {
            OptionModel model = new OptionModel();
            model.Resolution = "1920*1080 60Hz";
            model.GetViewPorts();
            model.Resolution = "1280x720";
            // This value has no '*', so the sizes from the first call are expected to remain.
            model.GetViewPorts();

            Assert.Equal("1920", model.GamePlayViewportX);
            Assert.Equal("1080", model.GamePlayViewportY);
        }

        [Fact]
        public void UpdateFieldValueRewritesOnlyExactKeysAndSavesStableText()
        {
            string systemFolder = AppDomain.CurrentDomain.BaseDirectory + "system";
            Directory.CreateDirectory(systemFolder);
            OptionModel model = Load(Sample);
            model.Resolution = "1920*1080 60Hz";
            model.RefreshRate = "60Hz";
            model.StartupFullScreen = "1";
            model.AntiAliasing = "2";
            model.UpdateFieldValue();

            string saved = File.ReadAllText(systemFolder + "\\Option.ini");
            // The "Hz" suffix is expected to be stripped, so "60Hz" becomes "60".
            Assert.Equal("60", model.RefreshRate);
            // Both PartyLooting lines are expected as 1, and MaxAntiAliasing keeps 8 while
            // AntiAliasing becomes 2.
            Assert.Equal("[Option]\r\nGamePlayViewportX=1920\r\nGamePlayViewportY=1080\r\nPartyLooting=1\r\nAntiAliasing=2\r\nMaxAntiAliasing=8\r\nPartyLooting=1\r\nStartupFullScreen=1\r\nIsKeepMinFrameRate=1", saved);

            OptionModel reloaded = new OptionModel();
            reloaded.GetOptionData(systemFolder);
            // Saving unchanged values must reproduce the same text, so the load-and-save round
            // trip is stable.
            reloaded.UpdateFieldValue();
            Assert.Equal(saved, File.ReadAllText(systemFolder + "\\Option.ini"));
        }
    }
}
