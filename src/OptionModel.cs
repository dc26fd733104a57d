/*
 * Loads an INI-style options file into memory, keeps six known keys as string properties, and
 * writes the text back with those keys replaced. GetOptionData must run first: it reads the whole
 * file into Text and copies each known key's value into its property. UpdateFieldValue then takes
 * the viewport size from Resolution, rewrites every line whose key is known, and saves the result.
 * Lines with other keys are written back unchanged.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace UpdaterWPF.Options
{
    public class OptionModel
    {
        /// <summary>
        /// Holds the whole file contents. UpdateFieldValue edits this text in place and writes it
        /// out.
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// Expected in a form such as "1920*1080 ", with a space after the height. GetOptionData
        /// never sets this from the file.
        /// </summary>
        public string Resolution { get; set; }
        public string GamePlayViewportX { get; set; }
        public string GamePlayViewportY { get; set; }
        public string StartupFullScreen { get; set; }
        public string IsKeepMinFrameRate { get; set; }
        public string RefreshRate { get; set; }
        public string PartyLooting { get; set; }
        public string AntiAliasing { get; set; }

        /// <summary>
        /// Everything starts empty rather than null, so the regex calls work on empty text instead
        /// of throwing.
        /// </summary>
        public OptionModel()
        {
            this.Text = string.Empty;
            this.Resolution = string.Empty;
            this.GamePlayViewportX = string.Empty;
            this.GamePlayViewportY = string.Empty;
            this.StartupFullScreen = string.Empty;
            this.IsKeepMinFrameRate = string.Empty;
            this.RefreshRate = string.Empty;
            this.PartyLooting = string.Empty;
            this.AntiAliasing = string.Empty;
        }

        public void UpdateFieldValue()
        {
            // If Resolution gives no match, the viewport values loaded from the file are kept.
            this.GetViewPorts();
            this.RefreshRate = this.RefreshRate.Replace("Hz", "");

            // The greedy name group runs to the last '=' on the line, so "a=b=c" gives the key
            // "a=b". A key written as "PartyLooting = 1" gives "PartyLooting " and is left alone.
            foreach (Match Datafield in Regex.Matches(this.Text, @"(.*)(=)(.*)"))
            {
                string fieldName = Datafield.Groups[1].Value;
                string fieldValue = this.GetFieldValue(fieldName);
                if (fieldValue != null)
                {
                    // Only lines starting with the exact key change; each keeps its own line break.
                    string pattern = string.Format("^({0})(=)([^\r\n]*)", fieldName);
                    this.Text = Regex.Replace(this.Text, pattern, "$1=" + fieldValue, RegexOptions.Multiline);
                }
            }
            // Output always goes to the system folder under the application base directory, not to
            // the folder it was read from. The existing file is overwritten.
            using (StreamWriter streamWriter = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "system\\Option.ini", false, Encoding.UTF8))
            {
                streamWriter.Write(this.Text);
            }
        }

        /// <summary>
        /// A null result tells UpdateFieldValue to leave that line as it is. Matching is exact and
        /// case-sensitive.
        /// </summary>
        private string GetFieldValue(string fieldName)
        {
            if (fieldName == "GamePlayViewportX")
            {
                return this.GamePlayViewportX;
            }
            if (fieldName == "GamePlayViewportY")
            {
                return this.GamePlayViewportY;
            }
            if (fieldName == "PartyLooting")
            {
                return this.PartyLooting;
            }
            if (fieldName == "AntiAliasing")
            {
                return this.AntiAliasing;
            }
            if (fieldName == "IsKeepMinFrameRate")
            {
                return this.IsKeepMinFrameRate;
            }
            if (fieldName == "StartupFullScreen")
            {
                return this.StartupFullScreen;
            }
            return null;
        }

        /// <summary>
        /// The path is a folder, and "\\Option.ini" is added to it.
        /// </summary>
        public void GetOptionData( string path)
        {
            using (StreamReader sr = new StreamReader(path + "\\Option.ini", Encoding.UTF8))
            {
                this.Text = sr.ReadToEnd();
            }
            // The value stops before the line break, so a last line without one is read too.
            foreach (Match Datafield in Regex.Matches(this.Text, "(.*)(=)([^\r\n]*)"))
            {
                // Later lines with the same key overwrite earlier ones.
                string fieldName = Datafield.Groups[1].Value;
                string fieldValue = Datafield.Groups[3].Value;
                this.SetDataFieldValue(fieldName, fieldValue);
            }
        }

        public void GetViewPorts()
        {
            // For "1920*1080 ", group 1 is "1920" and group 3 is "1080". Both greedy groups stop
            // at the last '*' and the last space.
            foreach (Match FieldMatch in Regex.Matches(Resolution, @"(.*)(\*)(.*)( )"))
            {
                this.GamePlayViewportX = FieldMatch.Groups[1].Value;
                this.GamePlayViewportY = FieldMatch.Groups[3].Value;
            }
        }

        /// <summary>
        /// Accepts the same six keys as GetFieldValue and ignores all others, including Resolution
        /// and RefreshRate.
        /// </summary>
        private void SetDataFieldValue(string fieldName, string fieldValue)
        {
            if (fieldName != "GamePlayViewportX")
            {
                if (fieldName != "GamePlayViewportY")
                {
                    if (fieldName == "PartyLooting")
                    {
                        this.PartyLooting = fieldValue;
                        return;
                    }
                    if (fieldName == "AntiAliasing")
                    {
                        this.AntiAliasing = fieldValue;
                        return;
                    }
                    if (fieldName == "StartupFullScreen")
                    {
                        this.StartupFullScreen = fieldValue;
                        return;
                    }
                    if (fieldName == "IsKeepMinFrameRate")
                    {
                        this.IsKeepMinFrameRate = fieldValue;
                    }
                    return;
                }
            }
            else
            {
                this.GamePlayViewportX = fieldValue;
                return;
            }
            this.GamePlayViewportY = fieldValue;
        }
    }
}
