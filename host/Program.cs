// The start: a console program that does the engine's part. It fills the build list, loads scene 0 and runs
// about 30 frames a second while it reads commands, one a line, from standard input (see README).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.StandIn;

/// <summary>
/// Drives the game from standard input. A background thread queues each line it reads. The main
/// loop runs one frame, then either sits out a pending wait or takes at most one command within 33
/// ms and hands it to Player or Commands. It returns when Player reports a quit, on the quit
/// command, or once input has ended and every queued line has run.
/// </summary>
public static class Program
{
    public static int Main(string[] _args)
    {
        Scenes.Fill();
        Player.LoadScene(0);

        BlockingCollection<string> _lines = new BlockingCollection<string>();
        Thread _reader = new Thread(() => {
            string _line;
            while ((_line = Console.ReadLine()) != null) {
                _lines.Add(_line);
            }
            _lines.CompleteAdding();
        });
        // Runs in the background so a reader still blocked in ReadLine does not keep the process
        // alive after Main returns.
        _reader.IsBackground = true;
        _reader.Start();

        Stopwatch _waitClock = new Stopwatch();
        double _waitSeconds = 0;
        while (true) {
            Player.Frame();
            if (Player.HasQuit) {
                return 0;
            }
            // During a wait, frames keep running but no line is taken; after "wait 2", queued
            // commands stay untouched for at least two seconds.
            if (_waitClock.IsRunning && _waitClock.Elapsed.TotalSeconds < _waitSeconds) {
                Thread.Sleep(33);
                continue;
            }
            // Reset also stops the clock, so IsRunning stays false until the next wait starts it.
            _waitClock.Reset();
            string _command;
            // The 33 ms timeout paces idle frames; the loop ends only when the queue is empty and
            // the reader has called CompleteAdding.
            if (!_lines.TryTake(out _command, 33)) {
                if (_lines.IsCompleted) {
                    break;
                }
                continue;
            }
            string[] _parts = _command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (_parts.Length == 0) {
                continue;
            }
            string _argument = _parts.Length > 1 ? _parts[1].Trim() : null;
            switch (_parts[0]) {
                case "quit":
                    Player.Quit();
                    return 0;
                case "wait":
                    _waitSeconds = double.Parse(_argument, System.Globalization.CultureInfo.InvariantCulture);
                    _waitClock.Start();
                    break;
                case "key":
                    if (_argument == "escape") {
                        Player.PressKey(KeyCode.Escape);
                    }
                    break;
                case "tap":
                    Commands.Tap(_argument);
                    break;
                case "type":
                    Commands.TypeText(_argument);
                    break;
                case "screen":
                    Commands.PrintScreen();
                    break;
                case "data":
                    Console.WriteLine(Commands.DataJson());
                    break;
                default:
                    Console.WriteLine("unknown command: " + _parts[0]);
                    break;
            }
        }
        Player.Quit();
        return 0;
    }
}
