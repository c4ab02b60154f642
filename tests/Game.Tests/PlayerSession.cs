/*
 * Runs the built Player program as a child dotnet process with its own save directory, writes text
 * commands to its standard input and collects its standard output in a buffer. Do ends each batch
 * with "wait 0" and returns the output from the last read position up to that command's echo, so
 * successive calls see consecutive slices. Board and Text parse the output of the player's "show"
 * command. One credit server process serves every session: it is started on first use under a lock
 * and killed when the test process exits, and RestartServer replaces it on the same users file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Game.Tests
{
    /// <summary>
    /// Runs example/Player as a user would, on its own saved data, against the server stand-in on 127.0.0.1:5080
    /// (the address src/Resources/Config/CreditHttpConfig names), which starts once for the whole run on its own users file.
    /// </summary>
    public sealed class PlayerSession : IDisposable
    {
        /// <summary>
        /// The solution root, found by walking up from the test binaries to Game.sln; the player
        /// and server dll paths are built from it.
        /// </summary>
        static readonly string s_Root = FindRoot();
        /// <summary>
        /// The build configuration is taken from the output folder's parent, e.g. bin/Debug/net10.0
        /// gives Debug, so the player and server run from the same configuration as the tests.
        /// </summary>
        static readonly string s_Config = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
        static Process s_Server;
        /// <summary>
        /// One users file for the whole test run, kept across RestartServer so accounts created
        /// earlier survive a restart.
        /// </summary>
        static readonly string s_UsersFile = Path.Combine(Directory.CreateTempSubdirectory("credit-server-").FullName, "users.json");
        static readonly object s_Lock = new object();

        readonly Process m_Player;
        readonly StringBuilder m_Out = new StringBuilder();
        /// <summary>
        /// Index in m_Out of the first character that Do or Quit has not yet returned.
        /// </summary>
        int m_Read;
        public readonly string saveDir;
        /// <summary>What the player printed while starting (the log of the game's start).</summary>
        public readonly string started;

        /// <summary>
        /// Passing a saveDir reuses an existing save; otherwise a new temporary directory is
        /// created.
        /// </summary>
        public PlayerSession(string saveDir = null)
        {
            StartServer();
            this.saveDir = saveDir ?? Directory.CreateTempSubdirectory("game-save-").FullName;
            m_Player = Start("example/Player/bin/" + s_Config + "/net10.0/Player.dll", "");
            // The environment must be set before Start for the child process to receive it.
            m_Player.StartInfo.Environment["GAME_SAVE_DIR"] = this.saveDir;
            // Output lines arrive on another thread, so m_Out is locked here and by every reader.
            m_Player.OutputDataReceived += (s, e) => { lock (m_Out) m_Out.Append(e.Data).Append('\n'); };
            m_Player.Start();
            m_Player.BeginOutputReadLine();
            // Do with no commands only waits for startup to finish and returns everything printed
            // before that point.
            started = Do();
        }

        /// <summary>Sends the commands and returns all the player printed for them.</summary>
        public string Do(params string[] commands)
        {
            // The trailing "wait 0" marks the end of this batch; the loop waits for the player's
            // echo of it.
            foreach (var command in commands.Append("wait 0"))
                m_Player.StandardInput.WriteLine(command);
            var deadline = DateTime.Now.AddSeconds(120);
            while (DateTime.Now < deadline)
            {
                lock (m_Out)
                {
                    var text = m_Out.ToString();
                    // Searching from m_Read keeps an earlier batch's marker from matching again.
                    int end = text.IndexOf("> wait 0\n", m_Read, StringComparison.Ordinal);
                    if (end >= 0)
                    {
                        var result = text.Substring(m_Read, end - m_Read);
                        // 9 is the length of "> wait 0\n", so the next read starts just after the
                        // marker.
                        m_Read = end + 9;
                        return result;
                    }
                }
                Thread.Sleep(20);
            }
            // After 120 seconds without the marker, all output so far goes into the exception
            // message.
            throw new TimeoutException("the player did not answer: " + m_Out);
        }

        /// <summary>The last "show" board in the output: board[x, y] is the colour letter, '.' where empty.</summary>
        public static char[,] Board(string output)
        {
            var lines = output.Split('\n');
            int start = Array.FindLastIndex(lines, l => l.StartsWith("[board]"));
            // A board row is a two-digit row number, one separator character and then one
            // character per cell, e.g. "03 BGP..", which is why three characters are skipped.
            var rows = lines.Skip(start + 1).TakeWhile(l => l.Length > 3 && char.IsDigit(l[1])).ToArray();
            var board = new char[rows[0].Length - 3, rows.Length];
            foreach (var row in rows)
                for (int x = 0; x < row.Length - 3; x++)
                    board[x, int.Parse(row.Substring(0, 2))] = row[x + 3];
            return board;
        }

        /// <summary>The value the last "show" printed for a Text field, e.g. Text(output, "m_ScoreText").</summary>
        public static string Text(string output, string field)
        {
            // Field lines are indented two spaces, as in "  m_ScoreText: 12"; the substring skips
            // the name plus those spaces, the colon and the space, and the result is null when the
            // show printed no line for the field.
            var line = output.Split('\n').LastOrDefault(l => l.StartsWith("  " + field + ": "));
            return line?.Substring(field.Length + 4);
        }

        public string Quit()
        {
            // Waits up to a minute for the player to exit, then returns everything Do has not
            // already returned.
            m_Player.StandardInput.WriteLine("quit");
            m_Player.WaitForExit(60000);
            lock (m_Out) return m_Out.ToString().Substring(m_Read);
        }

        public void Dispose()
        {
            // Only a still-running player is killed; the save directory is left in place.
            if (!m_Player.HasExited)
                m_Player.Kill();
        }

        static Process Start(string dll, string args)
        {
            // Runs the dll through dotnet with standard input and output redirected, decoding the
            // output as UTF-8 so that non-ASCII UI texts compare correctly.
            var info = new ProcessStartInfo("dotnet", Path.Combine(s_Root, dll) + " " + args)
            {
                RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false, StandardOutputEncoding = Encoding.UTF8
            };
            return new Process { StartInfo = info };
        }

        static void StartServer()
        {
            lock (s_Lock)
            {
                // Only the first session starts the server; later calls return at once.
                if (s_Server != null)
                    return;
                s_Server = RunServer();
                // The handler reads s_Server when the process exits, so it kills whichever server
                // is current, including one started by RestartServer.
                AppDomain.CurrentDomain.ProcessExit += (s, e) => s_Server.Kill();
            }
        }

        /// <summary>Stops the server stand-in and starts it again on the same users file, as a second start.sh does.</summary>
        public static void RestartServer()
        {
            lock (s_Lock)
            {
                // Waiting for the old process to end before starting again means the new one does
                // not start while the old one still holds the port.
                s_Server.Kill();
                s_Server.WaitForExit();
                s_Server = RunServer();
            }
        }

        static Process RunServer()
        {
            // The server's arguments are its port and the users file.
            var server = Start("stubs/CreditServer/bin/" + s_Config + "/net10.0/CreditServer.dll", "5080 " + s_UsersFile);
            server.Start();
            server.BeginOutputReadLine();
            // Polls the port up to 100 times, 100 ms apart (about 10 seconds); the process is
            // returned even if the port never answers.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", 5080).Dispose();
                    break;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            return server;
        }

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Game.sln")))
                dir = dir.Parent;
            return dir.FullName;
        }
    }
}
