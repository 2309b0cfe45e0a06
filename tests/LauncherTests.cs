// Der gebaute Launcher läuft wie beim Benutzer (MONO_IOMAP=all mono GarriZa.exe) in einem eigenen Programmordner,
// gegen den Stand-in-Update-Server (stubs/server, python3 -m http.server) und das Stand-in-Hauptprogramm
// (stubs/QuadaRix), auf dem X-Display (DISPLAY, Xvfb). Meldungen bestätigt xdotool mit Return.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace GarriZa.Tests
{
	/// <summary>
	/// Update-Server für alle Tests: ein Ordner, von python3 -m http.server auf 127.0.0.1 bedient.
	/// </summary>
	public class UpdateServer : IDisposable
	{
		/// <summary>
		/// Root climbs four levels from the test output folder, so tests/bin/Debug/net48/ leads
		/// back to the folder that holds src, stubs and tests.
		/// </summary>
		static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
		public static readonly string Root = Path.GetFullPath(Path.Combine(Bin, "../../../.."));
		/// <summary>
		/// The process id keeps parallel runs apart. Every NewFolder lands beneath Temp, and
		/// Dispose deletes it as a whole.
		/// </summary>
		public static readonly string Temp = Path.Combine(Path.GetTempPath(), "garriza-tests-" + Process.GetCurrentProcess().Id);
		/// <summary>
		/// Folder() stamps the installed Hilfe.txt with this time, and the update test expects both
		/// cached files to carry it after a download.
		/// </summary>
		public static readonly DateTime Listed = new DateTime(2026, 12, 13, 10, 0, 0);	// date in stubs/server/update.xml
		public const string HilfeText = "Hilfe zu QuadaRix\n";
		public readonly string Folder = NewFolder();
		public readonly int Port;
		/// <summary>
		/// http.server prints one access line per request on stderr. Lines arrive on the reader
		/// thread, so every access to log takes the lock.
		/// </summary>
		readonly List<string> log = new List<string>();
		readonly Process python;

		public UpdateServer()
		{
			// Port 0 lets the system pick a free port. The listener is stopped at once so python
			// can bind that number.
			var free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			Port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			python = Process.Start(new ProcessStartInfo("python3", "-u -m http.server -b 127.0.0.1 -d " + Folder + " " + Port) { UseShellExecute = false, RedirectStandardError = true });
			// e.Data is null when the stream ends; storing "" keeps every entry usable by the
			// Regex in Fetched.
			python.ErrorDataReceived += (s, e) => { lock (log) log.Add(e.Data ?? ""); };
			python.BeginErrorReadLine();
			// Polls until python accepts connections. The loop throws on the 102nd failed attempt,
			// after 101 pauses of 100 ms (about ten seconds), and the fixture fails with that
			// exception.
			for (int i = 0; ; i++)
			{
				try { new TcpClient("127.0.0.1", Port).Close(); break; }
				catch (SocketException) { if (i > 100) throw; Thread.Sleep(100); }
			}
		}

		public static string Output(string project)
		{
			// Reuses the test's own configuration folder name, so with tests/bin/Debug/net48 the
			// launcher is looked up in src/bin/Debug/net48.
			return Path.Combine(Root, project, "bin", new DirectoryInfo(Bin).Parent.Name, "net48");
		}

		public static string NewFolder()
		{
			// Format N gives 32 hex digits without hyphens, so each call gets a fresh folder.
			return Directory.CreateDirectory(Path.Combine(Temp, Guid.NewGuid().ToString("N"))).FullName;
		}

		/// <summary>
		/// Legt unter name/ das Beispiel aus stubs/server mit dieser Version an, mit den genannten Dateien
		/// ("QuadaRix": &lt;version&gt;/QuadaRix.exe.gz, "Hilfe": DLL/Hilfe.txt.gz); gibt die INI-Zeile URL= zurück.
		/// </summary>
		public string Offer(string name, string version, params string[] files)
		{
			string dir = Path.Combine(Folder, name);
			Directory.CreateDirectory(dir + "/" + version);
			Directory.CreateDirectory(dir + "/DLL");
			// Replace swaps every occurrence of the template version, so the listing names the
			// folder created above.
			File.WriteAllText(dir + "/update.xml", File.ReadAllText(Root + "/stubs/server/update.xml").Replace("44.00.01.05", version));
			if (files.Contains("QuadaRix")) Gzip(File.ReadAllBytes(Output("stubs/QuadaRix") + "/QuadaRix.exe"), dir + "/" + version + "/QuadaRix.exe.gz");
			if (files.Contains("Hilfe")) Gzip(Encoding.UTF8.GetBytes(HilfeText), dir + "/DLL/Hilfe.txt.gz");
			return "URL=http://127.0.0.1:" + Port + "/" + name + "/";
		}

		static void Gzip(byte[] data, string file)
		{
			// Disposing the GZipStream writes the gzip trailer and closes the file stream it
			// wraps.
			using (var gz = new GZipStream(File.Create(file), CompressionMode.Compress))
				gz.Write(data, 0, data.Length);
		}

		/// <summary>
		/// Die Pfade unter name/, die seit dem letzten Aufruf geladen wurden, ohne Query.
		/// </summary>
		public string[] Fetched(string name)
		{
			var get = new Regex("\"GET /" + name + "/([^? ]*)");
			lock (log)
			{
				string[] paths = log.Select(l => get.Match(l)).Where(m => m.Success).Select(m => m.Groups[1].Value).ToArray();
				// Removing only the matched lines makes each call report the requests since the
				// previous call for this name and leaves other names' lines in place.
				log.RemoveAll(l => get.IsMatch(l));
				return paths;
			}
		}

		public void Dispose()
		{
			// Deleting Temp also removes every program folder the tests created through NewFolder.
			python.Kill();
			Directory.Delete(Temp, true);
		}
	}

	public class LauncherTests : IClassFixture<UpdateServer>, IDisposable
	{
		/// <summary>
		/// Fetched keeps log order, so comparing with these arrays checks the download order too.
		/// MainFiles is the same sequence without the help file.
		/// </summary>
		static readonly string[] AllFiles = { "update.xml", "44.00.01.05/QuadaRix.exe.gz", "DLL/Hilfe.txt.gz" };
		static readonly string[] MainFiles = { "update.xml", "44.00.01.05/QuadaRix.exe.gz" };
		static readonly string MainProgram = UpdateServer.Output("stubs/QuadaRix") + "/QuadaRix.exe";
		readonly UpdateServer server;

		public LauncherTests(UpdateServer server)
		{
			this.server = server;
		}

		public void Dispose()
		{
			// xUnit builds a new instance per test, so this runs after each test and ends any main
			// program still running, matched by its full command line.
			Exec("pkill", "-f QuadaRix.exe");
		}

		static string Exec(string file, string args)
		{
			using (Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true }))
			{
				// Reading all output before WaitForExit keeps a full pipe from blocking the child.
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return output;
			}
		}

		/// <summary>
		/// Programmordner mit dem gebauten Launcher und seiner GarriZa.ini ([GarriZa], die Zeilen, SECURITY=true wenn
		/// nicht genannt); installed: QuadaRix.exe und update/ wie nach einem Update auf 44.00.01.05.
		/// </summary>
		static string Folder(bool installed, params string[] ini)
		{
			string dir = UpdateServer.NewFolder();
			// Copies every file of the launcher build output, not just GarriZa.exe.
			foreach (string f in Directory.GetFiles(UpdateServer.Output("src")))
				File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
			// SECURITY=true is added unless the caller names SECURITY, so only a test passing
			// SECURITY=false reaches the first-start path.
			if (!ini.Any(l => l.StartsWith("SECURITY=")))
				ini = ini.Concat(new[] { "SECURITY=true" }).ToArray();
			File.WriteAllLines(dir + "/GarriZa.ini", new[] { "[GarriZa]" }.Concat(ini));
			if (installed)
			{
				// Writes no FILEVERSION; callers that need one pass it as an ini line.
				Directory.CreateDirectory(dir + "/update");
				File.Copy(MainProgram, dir + "/QuadaRix.exe");
				File.Copy(MainProgram, dir + "/update/QuadaRix.exe");
				File.WriteAllText(dir + "/update/Hilfe.txt", UpdateServer.HilfeText);
				File.SetLastWriteTime(dir + "/update/Hilfe.txt", UpdateServer.Listed);
			}
			return dir;
		}

		static string Ini(string dir, string key)
		{
			// Returns the text after the first "key=" line, or null if there is none. Section
			// headers are ignored.
			return File.ReadAllLines(dir + "/GarriZa.ini").Where(l => l.StartsWith(key + "=")).Select(l => l.Substring(key.Length + 1)).FirstOrDefault();
		}

		/// <summary>
		/// Startet den Launcher im Ordner (mit der Taste gedrückt, wenn genannt), bestätigt jede Meldung mit Return,
		/// bis er sich selbst schließt; gibt die Namen der Fenster zurück, die zu sehen waren (Titel, Beschriftungen).
		/// </summary>
		static List<string> Run(string dir, string args = "", string key = null)
		{
			var seen = new List<string>();
			Process held = null;
			if (key != null)
			{
				// xdotool presses the key, then sleeps 120 s while holding it. The 300 ms pause
				// lets the press land before the launcher starts, and finally ends the holder even
				// if an assertion fails.
				held = Process.Start(new ProcessStartInfo("xdotool", "keydown " + key + " sleep 120") { UseShellExecute = false });
				Thread.Sleep(300);
			}
			var info = new ProcessStartInfo("mono", "GarriZa.exe " + args) { WorkingDirectory = dir, UseShellExecute = false };
			// MONO_IOMAP=all lets mono map Windows-style paths and letter case onto the Linux file
			// system.
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			try
			{
				using (Process launcher = Process.Start(info))
				{
					DateTime end = DateTime.Now.AddSeconds(60);
					// Every 200 ms, collects the names of all visible windows. When a button
					// captioned OK is visible, Return confirms the message. After 60 s the
					// assertion fails the test.
					while (!launcher.WaitForExit(200))
					{
						Assert.True(DateTime.Now < end, "Der Launcher schließt sich nicht");
						// --name . matches any window with a non-empty name; getwindowname prints
						// one name per line.
						string[] names = Exec("xdotool", "search --onlyvisible --name . getwindowname %@").Split('\n');
						seen.AddRange(names);
						if (names.Contains("OK")) Exec("xdotool", "key Return");
					}
				}
			}
			finally
			{
				if (held != null) held.Kill();
			}
			return seen;
		}

		/// <summary>
		/// Die Kommandozeilen, mit denen das Hauptprogramm im Ordner startete; wartet, bis es so viele sind.
		/// </summary>
		static string[] MainStarts(string dir, int count)
		{
			string log = dir + "/QuadaRix.log";
			// Waits up to 100 × 100 ms for the log to reach count lines, then returns what is
			// there. With count 0 and no log, the full ten seconds pass, which leaves time for a
			// late start to show up.
			for (int i = 0; i < 100 && (!File.Exists(log) || File.ReadAllLines(log).Length < count); i++)
				Thread.Sleep(100);
			return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
		}

		[Fact]
		public void Window_shows_version_status_and_closes_itself()
		{
			List<string> seen = Run(Folder(true, "FILEVERSION=44.00.01.05", "PROXY_SERVICE=1"));
			Assert.Contains("GarriZa", seen);
			Assert.Contains("Version 44.00.01.05", seen);
			Assert.Contains("Starte Programm...", seen);
		}

		[Fact]
		public void Settings_language_url_default_version_and_startversion()
		{
			string dir = Folder(true, "SPRACHE=en-US", server.Offer("settings", "44.00.01.04", "QuadaRix", "Hilfe"));
			List<string> seen = Run(dir);
			Assert.Contains("Version 44.00.01.04", seen);
			Assert.Contains("Start Programm...", seen);
			Assert.Equal(new[] { "update.xml" }, server.Fetched("settings"));
			Assert.Equal("44.00.01.04", Ini(dir, "STARTVERSION"));
		}

		[Fact]
		public void First_start_without_security_logs_and_stops()
		{
			string dir = Folder(true, "SECURITY=false", "PROXY_SERVICE=1");
			Run(dir);
			Assert.Contains("Benutzerrechte nicht gesetzt", File.ReadAllText(dir + "/start.log"));
			Assert.Equal("false", Ini(dir, "SECURITY"));
			Assert.Empty(MainStarts(dir, 0));
		}

		[Fact]
		public void Running_main_program_is_closed_first_else_message_and_stop()
		{
			string dir = Folder(true, "FILEVERSION=44.00.01.05", "PROXY_SERVICE=1");
			// A copy of bash named QuadaRix looks like a running main program. In "sleep 60; :"
			// the trailing : stops bash from replacing itself with sleep, so the process keeps
			// that name.
			string running = UpdateServer.NewFolder() + "/QuadaRix";	// ein laufendes Programm namens QuadaRix
			Exec("cp", "/bin/bash " + running);
			using (Process closes = Process.Start(running, "-c \"sleep 60; :\""))
			{
				Run(dir);
				Assert.True(closes.HasExited);
			}
			Assert.Single(MainStarts(dir, 1));
			// trap '' TERM makes this instance ignore termination, so the launcher must report it
			// and start nothing.
			using (Process stays = Process.Start(running, "-c \"trap '' TERM; sleep 60; :\""))
			{
				Assert.Contains("QuadaRix wurde bereits gestartet.", Run(dir));
				stays.Kill();
			}
			Assert.Single(MainStarts(dir, 1));
		}

		[Fact]
		public void Update_installs_newer_version_and_same_version_installs_nothing()
		{
			// Not installed and without FILEVERSION, so the first run downloads all three files.
			// The second run, at the same version, fetches only the listing, and each run starts
			// the main program with -start.
			string dir = Folder(false, server.Offer("update", "44.00.01.05", "QuadaRix", "Hilfe"));
			Run(dir);
			Assert.Equal(AllFiles, server.Fetched("update"));
			Assert.Equal(File.ReadAllBytes(MainProgram), File.ReadAllBytes(dir + "/QuadaRix.exe"));
			Assert.Equal(UpdateServer.HilfeText, File.ReadAllText(dir + "/Hilfe/Hilfe.txt"));
			// The cached copies carry the time from the listing, not the download time.
			Assert.Equal(UpdateServer.Listed, File.GetLastWriteTime(dir + "/update/QuadaRix.exe"));
			Assert.Equal(UpdateServer.Listed, File.GetLastWriteTime(dir + "/update/Hilfe.txt"));
			Assert.Equal(new[] { "44.00.01.05", "0", "0" }, new[] { Ini(dir, "FILEVERSION"), Ini(dir, "HISTORY"), Ini(dir, "UPDATE_INIT") });
			Run(dir);
			Assert.Equal(new[] { "update.xml" }, server.Fetched("update"));
			Assert.Equal(new[] { "-start", "-start" }, MainStarts(dir, 2));
		}

		[Fact]
		public void Dll_cache_copies_listed_file_without_download()
		{
			// The offer has no help archive, yet Hilfe/Hilfe.txt appears with the text of
			// update/Hilfe.txt, which Folder dated to the listed time.
			string dir = Folder(true, "FILEVERSION=44.00.01.05", server.Offer("cache", "44.00.01.06", "QuadaRix"));
			Run(dir);
			Assert.Equal(new[] { "update.xml", "44.00.01.06/QuadaRix.exe.gz" }, server.Fetched("cache"));
			Assert.Equal(UpdateServer.HilfeText, File.ReadAllText(dir + "/Hilfe/Hilfe.txt"));
			Assert.Equal("44.00.01.06", Ini(dir, "FILEVERSION"));
		}

		[Fact]
		public void Forced_update_by_argument_ctrl_or_missing_main_program()
		{
			string dir = Folder(true, "FILEVERSION=44.00.01.05", server.Offer("forced", "44.00.01.05", "QuadaRix", "Hilfe"));
			// -update fetches only the main files and is passed on after -start. A held Control_L
			// fetches all files, and so does a run whose cached main program is missing.
			Run(dir, "-update");
			Assert.Equal(MainFiles, server.Fetched("forced"));
			Assert.Equal(new[] { "-start -update" }, MainStarts(dir, 1));
			Run(dir, "", "Control_L");
			Assert.Equal(AllFiles, server.Fetched("forced"));
			File.Delete(dir + "/update/QuadaRix.exe");
			Run(dir);
			Assert.Equal(AllFiles, server.Fetched("forced"));
		}

		[Fact]
		public void Left_shift_updates_only_main_program_despite_proxy_service()
		{
			string dir = Folder(true, "FILEVERSION=44.00.01.05", "PROXY_SERVICE=1", server.Offer("shift", "44.00.01.05", "QuadaRix", "Hilfe"));
			// Without its cached help file and with PROXY_SERVICE=1, a plain run requests nothing;
			// a held Shift_L still fetches the main files.
			File.Delete(dir + "/update/Hilfe.txt");
			Run(dir);
			Assert.Empty(server.Fetched("shift"));
			Run(dir, "", "Shift_L");
			Assert.Equal(MainFiles, server.Fetched("shift"));
		}

		[Fact]
		public void Test_channel_reads_testversion_folders()
		{
			string url = server.Offer("channel", "44.00.01.05", "QuadaRix", "Hilfe");
			string offered = server.Folder + "/channel/";
			// Rebuilds the offer in the test channel layout: listing and archive in testversion/,
			// help archive in testversion_dll/.
			Directory.Move(offered + "44.00.01.05", offered + "testversion");
			File.Move(offered + "update.xml", offered + "testversion/update.xml");
			Directory.Move(offered + "DLL", offered + "testversion_dll");
			string dir = Folder(false, "TESTVERSION=1", url);
			Run(dir);
			Assert.Equal(new[] { "testversion/update.xml", "testversion/QuadaRix.exe.gz", "testversion_dll/Hilfe.txt.gz" }, server.Fetched("channel"));
			Assert.Equal("44.00.01.05", Ini(dir, "FILEVERSION"));
		}

		[Fact]
		public void Downloads_go_through_the_proxy_with_its_credentials()
		{
			var proxy = new TcpListener(IPAddress.Loopback, 0);
			proxy.Start();
			var requests = new List<string>();
			// A minimal proxy reads header lines up to the blank line and answers each connection
			// with 407 and a Basic challenge, so a client that can authenticate resends with
			// Proxy-Authorization. Stopping the listener makes AcceptTcpClient throw, which ends
			// the thread.
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						using (TcpClient client = proxy.AcceptTcpClient())
						{
							var reader = new StreamReader(client.GetStream());
							var request = new StringBuilder();
							for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
								request.AppendLine(line);
							lock (requests) requests.Add(request.ToString());
							byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 407 Proxy Authentication Required\r\nProxy-Authenticate: Basic realm=\"proxy\"\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
							client.GetStream().Write(answer, 0, answer.Length);
						}
					}
				}
				catch (SocketException) { }
			}) { IsBackground = true }.Start();
			// The .invalid domain does not resolve, so any request seen here came through the
			// proxy.
			string dir = Folder(true, "FILEVERSION=44.00.01.05", "URL=http://update.invalid/", "PROXY=127.0.0.1",
				"PROXY_PORT=" + ((IPEndPoint)proxy.LocalEndpoint).Port, "PROXY_USER=anwender", "PROXY_PWD=geheim");
			Run(dir);
			proxy.Stop();
			lock (requests)
			{
				// The absolute URL in the request line is the proxy form of a GET; the dummy query
				// follows the file name.
				Assert.StartsWith("GET http://update.invalid/update.xml?dummy=", requests[0]);
				// Basic credentials are the Base64 form of user:password.
				Assert.Contains(requests, r => r.Contains("Proxy-Authorization: Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("anwender:geheim"))));
			}
		}

		[Fact]
		public void Unreachable_server_or_missing_file_shows_message_and_starts_installed_program()
		{
			// Nothing listens on port 1. The second offer lists a newer version without any files,
			// so the download fails. Both cases must log, keep FILEVERSION and start the installed
			// program once.
			foreach (string url in new[] { "URL=http://127.0.0.1:1/", server.Offer("missing", "44.00.01.06") })
			{
				string dir = Folder(true, "FILEVERSION=44.00.01.05", url);
				Assert.Contains("OK", Run(dir));
				Assert.Contains("Exception", File.ReadAllText(dir + "/start.log"));
				Assert.Equal("44.00.01.05", Ini(dir, "FILEVERSION"));
				Assert.Single(MainStarts(dir, 1));
			}
		}

		[Fact]
		public void Main_program_copied_from_update_ngen_run_and_started_with_arguments()
		{
			string dir = Folder(true, "FILEVERSION=44.00.01.05", "PROXY_SERVICE=1");
			File.Delete(dir + "/QuadaRix.exe");
			// This ngen.exe is a shell script that appends its arguments to ngen.args.
			File.WriteAllText(dir + "/ngen.exe", "#!/bin/sh\necho \"$@\" >> ngen.args\n");
			Exec("chmod", "+x " + dir + "/ngen.exe");
			Run(dir, "-x");
			Assert.Equal(new[] { "-start -x" }, MainStarts(dir, 1));
			Assert.Equal(File.ReadAllBytes(MainProgram), File.ReadAllBytes(dir + "/QuadaRix.exe"));
			// Backslash paths are expected as the launcher passes them. Sorting makes the call
			// order irrelevant.
			Assert.Equal(new[] { "executeQueuedItems", "install " + dir + "\\GarriZa.exe", "install " + dir + "\\QuadaRix.exe" },
				File.ReadAllLines(dir + "/ngen.args").OrderBy(l => l, StringComparer.Ordinal));
		}

		[Fact]
		public void Logs_beside_the_exe_emptied_past_one_megabyte()
		{
			string dir = Folder(true, "FILEVERSION=44.00.01.05", server.Offer("logs", "44.00.01.06", "QuadaRix", "Hilfe"));
			foreach (string log in new[] { "/start.log", "/start.err" })
				File.WriteAllText(dir + log, new string('x', 1000001));
			File.WriteAllText(dir + "/Hilfe", "");	// der Unterordner Hilfe kann nicht angelegt werden
			Run(dir, "-update");
			Assert.Contains("Exception", File.ReadAllText(dir + "/start.log"));
			Assert.InRange(new FileInfo(dir + "/start.log").Length, 1, 10000);
			Assert.InRange(new FileInfo(dir + "/start.err").Length, 1, 10000);
		}

		[Fact]
		public void UrlEncode_and_UrlDecode()
		{
			// Every listed character becomes % plus two lower-case hex digits, and ü becomes a
			// single escape.
			Assert.Equal("a%20b%26c%25%3cd%3e%2a%23%22%fc", Globals.URLEncode("a b&c%<d>*#\"ü"));
			Assert.Equal("a b&c%<d>*#\"ü", Globals.URLDecode("a%20b%26c%25%3cd%3e%2a%23%22%fc"));
			// Upper-case hex is accepted, and unescaped characters pass through unchanged.
			Assert.Equal("Ä=/", Globals.URLDecode("%C4=/"));
		}

		[Fact]
		public void ConvertDateTime_reads_german_and_http_dates_in_any_culture()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			try
			{
				foreach (string name in new[] { "en-US", "de-DE" })
				{
					Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
					Assert.Equal(new DateTime(2026, 12, 13, 10, 0, 0), Globals.ConvertDateTime("13.12.2026 10:00:00"));
					Assert.Equal(new DateTime(2026, 12, 13, 10, 0, 0, DateTimeKind.Utc).ToLocalTime(), Globals.ConvertDateTime("Sun, 13 Dec 2026 10:00:00 GMT"));
					Assert.Equal(name, Thread.CurrentThread.CurrentCulture.Name);
				}
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}
	}
}
