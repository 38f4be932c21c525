/*
 * Runs an action on a file's contents once right away, then watches the file on a background
 * thread for a limited time and runs the action again each time the text changes. Polling waits
 * 250 ms between unchanged reads. After a change, the next read happens at once. A missing file
 * does nothing, and any exception ends the watch silently.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using nCrunch.Common.IO;

namespace ReSharperPlugin.NCrunchForRider
{
    public static class OnFileChange
    {
        public static void Do(FilePath filePath, int milliSecondsToTry, Action<FilePath, string> actionToTakeOnFilePath)
        {
            if (!filePath.Exists())
                return;

            var initialContent = filePath.ReadContentAsString(Encoding.UTF8);
            actionToTakeOnFilePath(filePath, initialContent);
            
            new Thread(() =>
            {
                try
                {
                    var stopwatch = Stopwatch.StartNew();
                    do
                    {
                        var currentContent = filePath.ReadContentAsString(Encoding.UTF8);

                        // If the first read returned null, this branch is always taken, so the
                        // action never fires again.
                        if (initialContent == null || currentContent == initialContent)
                            Thread.Sleep(250);
                        else
                        {
                            initialContent = currentContent;
                            actionToTakeOnFilePath(filePath, currentContent);
                        }
                    } while (stopwatch.ElapsedMilliseconds < milliSecondsToTry);
                }
                catch
                {
                }
            }).Start();
        }
    }
}
