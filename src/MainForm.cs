/*
 * Runs at startup as a launcher that brings the main program up to date from an HTTP update server
 * and then starts it. Main_Load runs before Main_Shown and reads settings from the INI file next
 * to the executable, after CheckSecurityAttributes has possibly relaunched the process elevated.
 * Main_Shown asks any running main program to close and then calls UpdatePrg. UpdatePrg fetches
 * update.xml through GetHTTPFile, downloads and unpacks the listed files into the update folder,
 * copies them to their targets and finally starts the main program. The form closes itself through
 * timer1 once canclose is set.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Security.Principal;
using System.Windows.Forms;
using System.Net;
using System.Xml;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using System.Runtime.InteropServices;


namespace GarriZa
{
	/// <summary>
	/// Description of MainForm.
	/// </summary>
	public  partial class MainForm : Form
	{
		/// <summary>
		/// Base address of the update server, used only as the default when the INI file has no URL
		/// key; GetHTTPFile builds each request as UPDATE_URL + folder + file name.
		/// </summary>
		string URL = "http://autoupdate.example/update30/";
		
		
		/// <summary>
		/// Overwritten in the constructor with the product version, and Main_Load writes that value
		/// back to the INI file.
		/// </summary>
		string STARTVERSION = "44.00.01.04";		//INITIAL Startversion
		
		readonly string START_PROG = "GarriZa";
		readonly string MAIN_PROG = "QuadaRix";
	
		/// <summary>
		/// Default for FILEVERSION in Main_Load, so a fresh install compares the server version
		/// against this assembly's own version.
		/// </summary>
		readonly string INIT_VERSION = Application.ProductVersion;
		string PROXY = "";
		string PROXY_PORT = "";
		string PROXY_USER = "";
		string PROXY_PWD = "";
		readonly string PRODUCT = "GarriZa";
		
		/// <summary>
		/// INI file name, always resolved against the executable's folder; every setting read or
		/// written by this form lives in its PRODUCT section.
		/// </summary>
		readonly string INI =  "GarriZa.ini";
		string UPDATE_URL ="";
		
		string VERSION = string.Empty;
		bool testversion=false;
		bool MustUpdate=false;
		bool canclose=false;

		readonly string[] CommandLine;
		/// <summary>
		/// Single shared buffer for every GetPrivateProfileString call; each read overwrites it, so
		/// its text must be taken with ToString before the next read.
		/// </summary>
		readonly System.Text.StringBuilder temp = new System.Text.StringBuilder(255);
		string SPRACHE = "de-DE";

		/// <summary>
		/// Raw GetKeyState results captured in Main_Load; a negative value means the key was held
		/// down at startup. A held Ctrl key forces a full update.
		/// </summary>
		int STRG = 0;
		/// <summary>
		/// A held left Shift key forces the update check and bypasses the version comparison, but
		/// it restricts downloads to files named after MAIN_PROG or START_PROG.
		/// </summary>
		int LSHIFT = 0;
		
		/// <summary>
		/// Set when the security check fails; Main_Shown then skips the update and only lets the
		/// timer close the form.
		/// </summary>
		bool START_ERROR = false;
		/// <summary>
		/// Also decides whether the main program is started with the runas verb.
		/// </summary>
		bool _hasAdminRights;
		
		string UpdatePath = "";
		
	    [DllImport("User32.dll", EntryPoint = "GetKeyState")]
	    static extern short GetKeyState(Keys vKey);

		[DllImport("kernel32")]
		static extern long WritePrivateProfileString( string section,	string key, string val,	string filePath);
		[DllImport("kernel32")]
		static extern int GetPrivateProfileString( string section, string key,	string def, StringBuilder retVal,int size, string filePath);

		
		//*************************************************************************
		public MainForm(string[] args)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			
			InitializeComponent();
			CommandLine = args;
			// Replaces the field's initial literal, so the STARTVERSION value written in Main_Load
			// is always this assembly's product version.
			STARTVERSION = Application.ProductVersion;
			canclose = false;
			// The timer closes the form only after canclose becomes true, which Main_Shown or
			// UpdatePrg sets when their work ends.
			timer1.Start();
		}
		/// <summary>
		/// Returns true when startup may continue. Returns true without checking anything once the
		/// INI key SECURITY is anything other than "false". Otherwise it needs administrator rights
		/// to change folder permissions. Without them it relaunches itself elevated and returns
		/// false either way, so this instance stops and the elevated copy continues.
		/// </summary>
		private bool CheckSecurityAttributes()
		{

			_hasAdminRights = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
			// The default "false" also applies when the key is missing, so a fresh install always
			// takes the permission path once.
			GetPrivateProfileString(PRODUCT, "SECURITY", "false", temp, 255, Application.StartupPath + "\\" + INI);
			if (temp.ToString() == "false")
			{
				//Test auf Administratorrechte
					if (!_hasAdminRights)
					{
						var info = new ProcessStartInfo();
						info.UseShellExecute = true;
						info.WorkingDirectory = Environment.CurrentDirectory;
						info.FileName = Application.ExecutablePath;
						info.Verb = "runas";
						// The elevated copy receives -Admin, which is also passed on to the main
						// program later because all command-line arguments are forwarded.
						info.Arguments = "-Admin";
						try
						{
							Process.Start(info);
							return false;
						}
						catch
						{
							MessageBox.Show("Sie müssen das Programm als Administrator starten um das automatische Anpassen der Benutzerrechte zu ermöglichen!","Hinweis",MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
						return false;
					
					}
					// The built-in Users group is resolved from its well-known SID, so the account
					// name matches the system's display language.
					NTAccount nt = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null).Translate(typeof(NTAccount)) as NTAccount;
					
					string PfadDaten= Application.StartupPath;
					try
					{
						// Grants the Users group rights on the program folder so later updates can
						// write there without elevation.
						Globals.ChangeSecurity(nt.ToString(), PfadDaten);
						try
						{
							// Records success so the permission change is attempted only once per
							// installation.
							WritePrivateProfileString(PRODUCT, "SECURITY", "true", Application.StartupPath + "\\" + INI);
						}
						catch
						{
							MessageBox.Show("Die Benutzerrechte konnten nicht angepasst werden!","Hinweis",MessageBoxButtons.OK,MessageBoxIcon.Error);
							return false;
						}
						return true;
					}
						
					catch (Exception y)
					{
						// Permission failures go to start.log in the program folder, and startup
						// then ends through the false return.
						StreamWriter ww = new StreamWriter(Application.StartupPath + @"\start.log", true);
						ww.WriteLine("[" + DateTime.Now.ToString() + "] Benutzerrechte nicht gesetzt: " + y.Message);
						ww.Close();				
					}
					return false;
			}
			
			return true;
		}
		
		//*************************************************************************
		void Main_Load(object sender, EventArgs e)
		{
			try
			{
				// Key states are read first, before any dialog or relaunch can change what the
				// user is holding.
				LSHIFT = GetKeyState(Keys.LShiftKey);
				STRG = GetKeyState(Keys.ControlKey);

				// A false result means either an elevated copy was started or the permissions
				// could not be set; this instance must do no update work.
				if (!CheckSecurityAttributes())
				{
					START_ERROR = true;
					return;
				}


				GetPrivateProfileString(PRODUCT, "SPRACHE","de-DE", temp, 255, Application.StartupPath + "\\" + INI);
				SPRACHE = temp.ToString();
	        	// The culture must be valid, because an unknown SPRACHE value throws here and
	        	// lands in the catch below, which skips the rest of the setup.
	        	var thisCulture = new CultureInfo(SPRACHE);
	        	Thread.CurrentThread.CurrentUICulture = thisCulture;
	        	
	        	GetPrivateProfileString(PRODUCT, "URL", URL, temp, 255, Application.StartupPath + "\\" + INI);
				UPDATE_URL = temp.ToString();
				
				GetPrivateProfileString(PRODUCT, "INIT", "", temp, 255, Application.StartupPath + "\\" + INI);
				UpdatePath = Application.StartupPath + "\\update";
				// The update folder is the staging area for update.xml and every downloaded file,
				// so it must exist before Main_Shown runs UpdatePrg.
				if (!Directory.Exists(UpdatePath))
				{
					Directory.CreateDirectory(UpdatePath);
				}			
				// FILEVERSION holds the last fully applied server version; UpdatePrg compares it
				// with update.xml and rewrites it only after a successful run.
				GetPrivateProfileString(PRODUCT, "FILEVERSION", INIT_VERSION, temp, 255, Application.StartupPath + "\\" + INI);
				VERSION = temp.ToString();
				label2.Text = "Version " + VERSION;
				WritePrivateProfileString(PRODUCT, "STARTVERSION", STARTVERSION, Application.StartupPath + "\\" + INI);
				
			}
			catch
				(Exception y)
			{
				Globals.WriteStartLOG( y.Message);
				MessageBox.Show(y.Message);

			}
		}
		
		void Main_Shown(object sender, EventArgs e)
		{
			// The elevated copy or the user's restart takes over, so this instance just lets the
			// timer close it.
			if (START_ERROR)
			{
				canclose = true;
				return;
			}
			
			GetPrivateProfileString(PRODUCT, "TESTVERSION", "0", temp, 255, Application.StartupPath + "\\" + INI);
			// Test mode makes UpdatePrg use the testversion folders on the server, and the pink
			// background marks such a session.
			if (temp.ToString() == "1")
			{
				testversion = true;
				BackColor = Color.MistyRose;
			}
			
			foreach (string item in CommandLine)
			{				
				Globals.WriteStartLOG("CommandLine: " + item);
				// -update forces an update pass; with an unchanged version it limits the work to
				// the files named after MAIN_PROG and START_PROG.
				if (item == "-update")
				{
					MustUpdate = true;
				}
			}
        			
			// True means the main program is still running after the wait, so its files could not
			// be replaced and no update is attempted.
			if (tryToEndRunningMainprogs())
			{
			    	MessageBox.Show(
				        "Bitte zuerst alle laufenden Programmversionen beenden.",
				        MAIN_PROG + " wurde bereits gestartet.");
				    canclose=true;
				    return;
			}
			UpdatePrg();			
			canclose = true;
		}
		
		//*************************************************************************
		private bool tryToEndRunningMainprogs()
		{
		    if (checkForRunningMainProg())
		    {
		    	EndRunningMainProg();
		    	DateTime time = System.DateTime.Now;
		    	//** falls QuadaRix beim Update nicht beendet wurde, SicherheitsTimeout einbauen
		    	//Timeout nach 5 Sekunden
		    	while(checkForRunningMainProg())
		    	{
		    		try
		    		{
				    	// One tick is 100 ns, so 50,000,000 ticks are the five seconds named
				    	// above.
				    	if((DateTime.Now.Ticks-time.Ticks)>50000000)
				    	{
				    		return true;
				    		
				    	}
		    		}
		    		catch 
		    		{
		    			return true;
		    		}
		    	}
		    	return false;
		    }
		    else
		    {
		        return false;
		    }
		}
	
		private bool checkForRunningMainProg()
		{
		    if (Process.GetProcessesByName(MAIN_PROG).Length > 0)
		    {
		        return true;
		    }
		    else
		    {
		        return false;
		    }
		}
	
		//*************************************************************************
		private void EndRunningMainProg()
		{
		    foreach (Process process in Process.GetProcessesByName(MAIN_PROG))
		    {
		        // Only asks each process to close through its main window; a process without a
		        // window or one that refuses keeps running and ends the wait through the timeout.
		        process.CloseMainWindow();
		    }
		}
	
		//*************************************************************************
		private bool GetHTTPFile(string info, string root, string src, string dst)
		{
			HttpWebResponse Response = null;
			FileStream Writestream = null;
			try
			{
				Byte[] buffer = new Byte[8192];
				// The ticks value makes every request address unique, so no cache in between can
				// answer with an older copy.
				HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(UPDATE_URL + root + src+"?dummy="+DateTime.Now.Ticks.ToString());
				// Proxy settings are read from the INI file again on every call, so a change takes
				// effect on the next download.
				GetPrivateProfileString(PRODUCT, "PROXY", "", temp, 255, System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\" + INI);
				PROXY = temp.ToString();
				GetPrivateProfileString(PRODUCT, "PROXY_PORT", "", temp, 255, System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\" + INI);
				PROXY_PORT = temp.ToString();
				GetPrivateProfileString(PRODUCT, "PROXY_USER", "", temp, 255, System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\" + INI);
				PROXY_USER = temp.ToString();
				GetPrivateProfileString(PRODUCT, "PROXY_PWD", "", temp, 255, System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\" + INI);
				PROXY_PWD = temp.ToString();
				
				
				if (PROXY != "")
				{
					string p = PROXY;
					if (PROXY_PORT != "")
					{
						// Example: PROXY "proxy" and PROXY_PORT "8080" give "proxy:8080"; with no
						// port the proxy's default port is used.
						p = p + ":" + PROXY_PORT;
					}
					WebProxy myProxy = new WebProxy(p);
					if (PROXY_USER != "")
					{
						myProxy.Credentials = new NetworkCredential(PROXY_USER, PROXY_PWD);
					}
					Request.Proxy = myProxy;
				}
				Request.Timeout = 15000; // timeout is ms
				
				Response = (HttpWebResponse)Request.GetResponse();
				Stream Responsestream = Response.GetResponseStream();
				Convert.ToInt32(Response.Headers["Content-Length"]);
				// The server's Last-Modified date is stamped on the saved file below.
				DateTime lastModifyDate=Globals.ConvertDateTime(Response.Headers["Last-Modified"]);
				
				if (info != "")
				{
					Status.Text = info;
					Application.DoEvents();
				}
				
				Int32 length = 0;
				int i = 0;
				// FileMode.Create truncates any earlier copy, so a partial earlier download never
				// mixes with the new one.
				Writestream = new FileStream(UpdatePath + @"\" + dst,
				                                        FileMode.Create,
				                                        FileAccess.Write);
				// Reads until Read returns 0 at the end of the stream; the running byte count only
				// feeds the status text.
				do
				{
					i = Responsestream.Read(buffer, 0, buffer.Length);
					if (i != 0)
					{
						Writestream.Write(buffer, 0, i);
					}
					length += i;
					if (info != "")
					{
						Status.Text = info + " (" + length.ToString() + " Bytes)";
						Application.DoEvents();
					}
				}	while (i > 0);
				
				Writestream.Close();
				// Setting the write time to the server date ties the local file to that server
				// copy.
				File.SetLastWriteTime(UpdatePath + @"\" + dst, lastModifyDate);
				return true;
			}
			catch (Exception y)
			{
				Globals.WriteStartLOG(" Exception: " + y.Message);
				
				if (info != "")
				{
					if (SPRACHE == "de-DE")
					{
						MessageBox.Show("Fehler beim Download der Datei '" + info + "'");
					}
					else
					{
						MessageBox.Show("Error downloading file '" + info + "'");
					}
				}
				return false;
			}
			finally
			{
				// Runs after both success and failure; a second Close on the already closed stream
				// does no harm.
				if (Writestream != null) Writestream.Close();
				if (Response != null) Response.Close();
			}
		}
	
		//*************************************************************************
		private void UpdatePrg()
		{
			try
			{
				if (SPRACHE == "de-DE")
				{
					Status.Text = "Prüfe Update-Server...";
				}
				else
				{
					Status.Text = "Check Update-Server...";
				}
				Application.DoEvents();
	
				string updatePath = System.Windows.Forms.Application.StartupPath + @"\update";
				string newVERSION = VERSION;
				string rootFiles = "";
				
				string rootUpdateXml = "";
				if (testversion)rootUpdateXml = "testversion/";

				GetPrivateProfileString(PRODUCT, "PROXY_SERVICE", "0", temp, 255, System.Windows.Forms.Application.StartupPath + "\\" + INI);
				String PROXY_SERVICE = temp.ToString();
				Globals.WriteStartLOG("STRG-Taste "+STRG );
				Globals.WriteStartLOG("Update "+PROXY_SERVICE );

				// The server is contacted when PROXY_SERVICE is "0" or when Ctrl or left Shift was
				// held at startup; otherwise the update check is skipped and only the launch steps
				// run.
				if ((PROXY_SERVICE == "0")||(STRG <0)|(LSHIFT<0))
				{
					if (GetHTTPFile("", rootUpdateXml, "update.xml", "update.xml"))
					{
						System.IO.StreamReader sr = File.OpenText(UpdatePath + @"\update.xml");
						ArrayList files = new ArrayList();
						XmlDocument xmlDoc = new XmlDocument();
						string xml = sr.ReadToEnd();
						sr.Close();
						xmlDoc.LoadXml(xml);
						// A version element gives the server version; each files element lists one
						// file. A missing required attribute throws and ends in the outer catch.
						foreach (XmlNode x in xmlDoc.DocumentElement)
						{
							if (x.Name == "version")
							{
								newVERSION = x.InnerText;
							}
							if (x.Name == "files")
							{
								c_Files f = new c_Files();
								f.SRC = x.Attributes["src"].Value;
								f.DST = x.Attributes["dst"].Value;
								f.PATH = x.Attributes["path"].Value;
								f.INFO = x.Attributes["info"].Value;
								f.TYP = x.Attributes["typ"].Value;
								f.OPERATION = x.Attributes["operation"].Value;
								if (x.Attributes["date"] != null)
								{
									f.DATE = Globals.ConvertDateTime(x.Attributes["date"].Value);
								}
								files.Add(f);
							}
						}
	
						// One progress step per listed file, including files that are skipped.
						progressBar1.Maximum = files.Count;
						string sURL = newVERSION + "/";
						
						int ViVe = 0;
						int NeVe = 0;
						
						bool grFlag = false;
						// grFlag forces every file to be downloaded and skips the date comparison
						// for DLL entries.
						if (STRG < 0) grFlag = true;
	
						if (!File.Exists(updatePath + @"\" + MAIN_PROG + ".exe")) grFlag = true;
						if (MustUpdate) grFlag = true;
						ViVe = Convert.ToInt32(VERSION.Replace(".", ""));
						NeVe = Convert.ToInt32(newVERSION.Replace(".", ""));
						if ((ViVe < NeVe) || grFlag || (LSHIFT < 0))
						{
							string OP = "";
							foreach (c_Files f in files)
							{
								progressBar1.Value+=1;
								updatePath = System.Windows.Forms.Application.StartupPath + @"\update";
								if (OP != f.OPERATION)
								{
	
									OP = f.OPERATION;
									if ((f.OPERATION == "checkdll") || (f.OPERATION == "copydll"))
									{
										if (testversion)
										{
											rootFiles = "testversion_dll/";
										}
										else
										{
											rootFiles = "DLL/";
										}
	
									}
									else
									{
										if (testversion)
										{
											rootFiles = "testversion/";
										}
										else
										{
											rootFiles = sURL;
										}
									}
								}
	
	
								if ((VERSION == newVERSION) && MustUpdate)
								{
										// A forced update with no new version only refreshes the
										// files whose source names contain MAIN_PROG or
										// START_PROG.
										if (!((f.SRC.ToLower().Contains(MAIN_PROG.ToLower())) || (f.SRC.ToLower().Contains(START_PROG.ToLower()))))
											continue;
								}
								
								DateTime file_date = f.DATE;
	
								// Drops the last three characters of DST, e.g. "QuadaRix.exe.gz"
								// becomes "QuadaRix.exe", the name of the unpacked file.
								string fn = f.DST.Substring(0, f.DST.Length - 3);
	
								// DLL entries can skip the download when the unpacked file in the
								// update folder already carries the date from update.xml. They
								// then only copy it to their target if the target's date differs.
								if ((f.OPERATION == "checkdll") || (f.OPERATION == "copydll"))
								{
									if (!grFlag)
									{
										if (SPRACHE == "de-DE")
										{
											Status.Text = "Prüfe Datei " + f.INFO;
										}
										else
										{
											Status.Text = "Check File " + f.INFO;
										}
										Application.DoEvents();
	
										if (System.IO.Directory.GetFiles(updatePath, fn).Length > 0)
										{
												DateTime temp_DATE = File.GetLastWriteTime(updatePath + @"\" + fn);
												
												if (file_date==temp_DATE)
												{
													// PATH "prg" targets the program folder, "update"
													// leaves the file in the update folder, and any
													// other value is a subfolder of the program folder.
													if (f.PATH == "prg")
													{
														temp_DATE=File.GetLastWriteTime(Application.StartupPath + @"\" + fn);
														try
														{
															if (temp_DATE!=file_date)
															{
																Globals.WriteStartLOG("Aktualisiere Datei " + f.PATH);
																File.Copy(updatePath + @"\" + fn, Application.StartupPath + @"\" + fn, true);
															}
														}
														catch
															(Exception y)
														{
															// Copy failures for these two file names are ignored
															// without a message.
															if ((fn.ToLower() != "sevenzipsharp.dll")&&(fn.ToLower() != "ngen.exe") )
																{
																	MessageBox.Show(y.Message);
																}
														}
													}
													else
													{
														if (f.PATH != "update")
														{
															try
															{
																temp_DATE=File.GetLastWriteTime(Application.StartupPath + @"\" + f.PATH + @"\" + fn);
																if (temp_DATE!=file_date)
																{
																	if (!Directory.Exists(Application.StartupPath + @"\" + f.PATH + @"\"))
																	{
																		Directory.CreateDirectory(Application.StartupPath + @"\" + f.PATH + @"\");
																	}
																	Globals.WriteStartLOG("Aktualisiere Datei " + f.PATH);
																	File.Copy(updatePath + @"\" + fn, Application.StartupPath + @"\" + f.PATH + @"\" + fn, true);
		
																}
															}
															catch
																(Exception y)
															{
																if (!MustUpdate)
																{
																	MessageBox.Show(y.Message);
																}
																else
																{
																	Globals.WriteErrorLOG( y.Message);
																}
															}
														}
	
													}
													// The download below is skipped, because the staged
													// copy already matches the listed date.
													continue;
												}
										}
									}
								}
	
								// Without Shift every remaining entry is downloaded; with Shift
								// held only files whose names start with MAIN_PROG or START_PROG
								// are downloaded.
								if ((LSHIFT >= 0)||(fn.ToLower().StartsWith(MAIN_PROG.ToLower()))||(fn.ToLower().StartsWith(START_PROG.ToLower())))
								{								
									if (SPRACHE == "de-DE")
									{
										Status.Text = "Übertrage Datei " + f.INFO;
									}
									else
									{
										Status.Text = "Download File " + f.INFO;
									}
		
									if (!GetHTTPFile(f.INFO, rootFiles, f.SRC, f.DST))
									{
										// Clearing newVERSION keeps FILEVERSION unchanged, so the
										// next start sees the old version and retries the whole
										// update.
										newVERSION = "";
										break;
									}
									
									if (Path.GetExtension(f.DST) == ".gz")
									{
										// Unpacks the gzip download into fn in the update folder,
										// overwriting any earlier copy.
										using (GZipStream ds = new GZipStream(new FileStream(updatePath + @"\" + f.DST, FileMode.Open, FileAccess.Read, FileShare.Read), CompressionMode.Decompress))
										{
											using (FileStream fs = new FileStream(updatePath + @"\" + fn, FileMode.Create, FileAccess.Write, FileShare.Write))
											{
												byte[] buffer = new byte[204800];
												int bytesRead = 0;
												while (true)
												{
													bytesRead = ds.Read(buffer, 0, buffer.Length);
													fs.Write(buffer, 0, bytesRead);
													// A read of 0 bytes marks the end of the compressed
													// stream; the write of 0 bytes just before it does
													// nothing.
													if (bytesRead == 0)
													{
														break;
													}
												}
												fs.Close();
												ds.Close();
											}
										}
									}
									// Runs for every downloaded entry, so only the unpacked name
									// fn remains in the update folder.
									File.Delete(updatePath + @"\" + f.DST);
									
									FileInfo UpdatedFile = new FileInfo(updatePath + @"\" + fn);
									
									// Stamping the date from update.xml lets the date check for
									// DLL entries skip this file on the next run; an empty file
									// keeps its current date.
									if (UpdatedFile.Length>0)File.SetLastWriteTime(updatePath + @"\" + fn, file_date);
									if (f.PATH == "prg")
									{
										try
										{
											Globals.WriteStartLOG("Aktualisiere Datei " + fn);
											File.Copy(updatePath + @"\" + fn, Application.StartupPath + @"\" + fn, true);
										}
										catch
											(Exception y)
										{
											// For these two names a failed copy neither stops the
											// update nor clears newVERSION; any other failure ends
											// the loop without recording the new version.
											if ((fn.ToLower() != "sevenzipsharp.dll")&&(fn.ToLower() != "ngen.exe") )
											{
												if (!MustUpdate)
												{
													MessageBox.Show(y.Message);
												}
												Globals.WriteErrorLOG( y.Message);
												newVERSION = "";
												break;
											}
										}
	
									}
									else
									{
										if (f.PATH != "update")
										{
											if (!Directory.Exists(Application.StartupPath + @"\" + f.PATH + @"\"))
											{
												Directory.CreateDirectory(Application.StartupPath + @"\" + f.PATH + @"\");
											}
											try
											{
												Globals.WriteStartLOG("Aktualisiere Datei " + fn);
												File.Copy(updatePath + @"\" + fn, Application.StartupPath + @"\" + f.PATH + @"\" + fn, true);
											}
											catch
												(Exception y)
											{
												if (!MustUpdate)
												{
													MessageBox.Show(y.Message);
												}
												Globals.WriteErrorLOG( y.Message);
												newVERSION = "";
												break;
											}
										}
									}
								}
							}
							if (newVERSION != "")
							{
								// Only reached when no download or copy failed, so FILEVERSION
								// always names a version whose files were all applied. HISTORY and
								// UPDATE_INIT are reset to "0" with it.
								WritePrivateProfileString(PRODUCT, "FILEVERSION", newVERSION, Application.StartupPath + "\\" + INI);
								WritePrivateProfileString(PRODUCT, "HISTORY", "0", Application.StartupPath + "\\" + INI);
								WritePrivateProfileString(PRODUCT, "UPDATE_INIT", "0", Application.StartupPath + "\\" + INI);
							}
						}
						else
						{
							// Nothing to update, so the progress bar is filled at once.
							progressBar1.Value = progressBar1.Maximum;
						}
					}
					else
					{
						// Verbindung zum Update-Server ist fehlgeschlagen
						if (SPRACHE == "de-DE")
						{
							MessageBox.Show(
								"Eine Verbindung zum Update-Server konnte nicht hergestellt werden.\r\n" +
								"Bitte prüfen Sie Ihre Internetverbindung!\r\n" +
								"Die installierte Programmversion wird gestartet.");
						}
						else
						{
							MessageBox.Show("Error connecting to update server!\r\n" + "The actual programmm version will be startet.");
						}
					}
				}
	
				// Restores the main program from the staged copy if it is missing from the program
				// folder, e.g. after a first install.
				if (!File.Exists(Application.StartupPath + @"\" + MAIN_PROG + ".exe"))
				{
					try
					{
						File.Copy(updatePath + @"\" + MAIN_PROG + ".exe", Application.StartupPath + @"\" + MAIN_PROG + ".exe", true);
					}
					catch
						(Exception y)
					{
						if (!MustUpdate)
						{
							MessageBox.Show(y.Message);
						}
						else
						{
									Globals.WriteErrorLOG( y.Message);
						}
					}
				}
				if (SPRACHE == "de-DE")
				{
					Status.Text = "Aktualisiere .NET Assemblies...";
				}
				else
				{
					Status.Text = "Update .NET Assemblies...";
				}
	
				// Runs only when ngen.exe is present in the program folder. The same Process
				// object is started three times with changed arguments, without waiting for any of
				// them, and all errors are ignored.
				if (File.Exists(Application.StartupPath + @"\ngen.exe"))
				{
					try
					{
						File.Delete(Application.StartupPath + @"\ngen.log");
						Process p1 = new Process();
						p1.StartInfo.FileName = Application.StartupPath + @"\ngen.exe";
						p1.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
						p1.StartInfo.Arguments = "executeQueuedItems";
	
						p1.Start();
						p1.StartInfo.FileName = Application.StartupPath + @"\ngen.exe";
						p1.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
						p1.StartInfo.Arguments = (@"install ") + "\"" + Application.StartupPath + @"\" + MAIN_PROG + ".exe" + "\"";
	
						p1.Start();
						
						//****************************************** NGEN für GarriZa hinzufügen
						p1.StartInfo.FileName = Application.StartupPath + @"\ngen.exe";
						p1.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
						p1.StartInfo.Arguments = (@"install ") + "\"" + Application.StartupPath + @"\" + START_PROG + ".exe" + "\"";
						p1.Start();
					}
					catch
					{}
				}
				if (SPRACHE == "de-DE")
				{
					Status.Text = "Starte Programm...";
				}
				else
				{
					Status.Text = "Start Programm...";
				}
				
				try
				{
					Globals.WriteStartLOG(" Starte: \\" + MAIN_PROG + ".exe");
					
					Process app = new Process();
					app.StartInfo.FileName = Application.StartupPath + @"\" + MAIN_PROG + ".exe";	
					
					if (CommandLine.Length>0)
					{
						app.StartInfo.Arguments = "-start ";
						foreach (string item in CommandLine)
						{
							// Arguments containing a space are quoted. Example: {"-update", "my
							// file.txt"} gives "-start -update \"my file.txt\"".
							app.StartInfo.Arguments = app.StartInfo.Arguments + (item.Contains(" ") ? "\"" + item + "\"" : item) + " ";
						}
						app.StartInfo.Arguments = app.StartInfo.Arguments.Trim();
	
					}
					else
					{
						app.StartInfo.Arguments = "-start";
					}					
					if (_hasAdminRights)
					{
						// An elevated launcher starts the main program elevated as well.
						app.StartInfo.Verb = "runas";
					}
					app.Start();

					Globals.WriteStartLOG(" Gestartet: \\" + MAIN_PROG +".exe " +app.StartInfo.Arguments);
				}
				catch
					(Exception y)
				{
					Globals.WriteStartLOG(" Exception: " + y.Message);
					if (!MustUpdate)
					{
						MessageBox.Show(y.Message);
					}
					else
					{
						Globals.WriteErrorLOG( y.Message);
					}
				}
			}
			catch
				(Exception y)
			{
				Globals.WriteStartLOG(" Exception: " + y.Message);
				if (!MustUpdate)
				{
					if (SPRACHE == "de-DE")
					{
						MessageBox.Show("Es ist folgender Fehler aufgetreten:\r\r" + y.Message);
					}
					else
					{
						MessageBox.Show("The following error occured:\r\r" + y.Message);
					}
				}
				else
				{
					Globals.WriteErrorLOG( y.Message);
				}
	
				// Fallback after an unexpected error: restore the main program from the update
				// folder if needed and start it anyway.
				if (!File.Exists(Application.StartupPath + @"\" + MAIN_PROG + ".exe"))
				{
					try
					{
						File.Copy(Application.StartupPath + @"\update\" + MAIN_PROG + ".exe", Application.StartupPath + @"\" + MAIN_PROG + ".exe", true);
					}
					catch
					{}
				}
				try
				{
					Process app2 = new Process();
					app2.StartInfo.FileName = Application.StartupPath + @"\" + MAIN_PROG + ".exe";
					
					if (CommandLine.Length>0)
					{
						// Only the first command-line argument is passed here, placed before
						// -start, e.g. {"a b"} gives "\"a b\" -start".
						app2.StartInfo.Arguments = (CommandLine[0].Contains(" ") ? "\"" + CommandLine[0] + "\"" : CommandLine[0]) + " -start";
					}
					else
					{
						app2.StartInfo.Arguments = "-start";					
					}					
					app2.Start();
					
				}
				catch
				{}
			}
			// Lets the timer close the form after the main program has been launched or the launch
			// failed.
			canclose = true;
		}
		/// <summary>
		/// Polls canclose, so the form closes on the first tick after Main_Shown or UpdatePrg has
		/// finished.
		/// </summary>
		void timer1_Tick(object sender, EventArgs e)
		{
			if (canclose)
			{
				Close();
			}
		}
		

	}
}
