// Stand-in for Unity's player loop (Unity engine): runs frames on a real clock and feeds the text commands between frames.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private const double FrameSeconds = 1.0 / 60;

        // 每帧在 Update 和协程之后、帧末销毁之前调用（DOTween 替身在这里推进补间）
        public static event Action OnFrame;

        // Application.OpenURL、Handheld.Vibrate 和广告替身用 Print 写到这里
        internal static TextWriter output;

        internal static void Print(string line)
        {
            (output ?? Console.Out).WriteLine(line);
        }

        public static void RunFrame()
        {
            Time.Tick();
            SceneManager.Tick();
            Lifecycle.StartAndUpdate();
            // Triggers are checked once per frame, after Update; Unity steps 2D physics and its
            // trigger messages in the FixedUpdate stage, which runs before Update.
            Collider2D.CheckTriggers();
            Coroutine.RunAll();
            MonoBehaviour.RunInvokes();
            try
            {
                OnFrame?.Invoke();
            }
            catch (Exception e)
            {
                Lifecycle.LogException(e);
            }
            Lifecycle.FlushDestroy();
        }

        // 一帧，然后睡到约 60 帧每秒
        private static void PacedFrame()
        {
            double start = Time.realtimeSinceStartup;
            RunFrame();
            double rest = FrameSeconds - (Time.realtimeSinceStartup - start);
            if (rest > 0)
                Thread.Sleep(TimeSpan.FromSeconds(rest));
        }

        public static void Run(TextReader input, TextWriter output)
        {
            EngineLoop.output = output;
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null)
                    lines.Add(line);
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();
            float waitUntil = 0;
            while (true)
            {
                PacedFrame();
                if (Time.time < waitUntil)
                    continue;
                string line;
                if (!lines.TryTake(out line))
                {
                    if (lines.IsCompleted)
                        break;
                    continue;
                }
                line = line.Trim();
                float seconds;
                if (line.Length == 0)
                    continue;
                if (line == "quit")
                    break;
                if (line.StartsWith("wait ") && float.TryParse(line.Substring(5), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                    waitUntil = Time.time + seconds;
                else
                {
                    try
                    {
                        if (!Commands.Execute(line, output))
                            output.WriteLine("unknown command: " + line);
                    }
                    catch (Exception e)
                    {
                        Lifecycle.LogException(e);
                    }
                }
                output.Flush();
            }
            Quit();
        }

        // 退出：OnApplicationPause(true)，再 OnApplicationQuit，然后保存 PlayerPrefs
        private static void Quit()
        {
            Lifecycle.SendToAll("OnApplicationPause", true);
            Lifecycle.SendToAll("OnApplicationQuit");
            PlayerPrefs.Save();
            output.Flush();
        }
    }
}
