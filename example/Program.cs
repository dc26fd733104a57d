/*
 * Loads Option.ini from the folder in the first argument and prints six of its values. It then
 * applies the resolution, refresh rate and full-screen values from the other three arguments,
 * saves, and prints the resulting text. Reading comes first, so the new values are applied on top
 * of what was loaded.
 */
using System;
using System.IO;
using UpdaterWPF.Options;

namespace UpdaterWPF.Example
{
    public class Program
    {
        public static void Main(string[] args)
        {
            // All four arguments are read by index below, so fewer would throw
            // IndexOutOfRangeException.
            if (args.Length < 4)
            {
                Console.WriteLine("usage: dotnet run --project example -- <folder> <resolution> <refresh rate> <full screen>");
                return;
            }
            OptionModel model = new OptionModel();
            model.GetOptionData(args[0]);
            Console.WriteLine("GamePlayViewportX={0} GamePlayViewportY={1} PartyLooting={2} AntiAliasing={3} StartupFullScreen={4} IsKeepMinFrameRate={5}",
                model.GamePlayViewportX, model.GamePlayViewportY, model.PartyLooting, model.AntiAliasing, model.StartupFullScreen, model.IsKeepMinFrameRate);

            // The tests split a value like "1920*1080 60Hz" into the two viewport sizes, and a
            // form without '*', such as "1280x720", leaves the loaded sizes unchanged.
            model.Resolution = args[1];
            model.RefreshRate = args[2];
            model.StartupFullScreen = args[3];
            // The game's folder holds system/; the example's output folder needs it made.
            string systemFolder = AppDomain.CurrentDomain.BaseDirectory + "system";
            Directory.CreateDirectory(systemFolder);
            model.UpdateFieldValue();
            Console.WriteLine("viewport {0} x {1}, refresh rate {2}", model.GamePlayViewportX, model.GamePlayViewportY, model.RefreshRate);
            Console.WriteLine("saved {0}:", systemFolder + "\\Option.ini");
            Console.WriteLine(model.Text);
        }
    }
}
