/*
 * Keeps one static TCP client connection to a logging program's API server and exchanges commands
 * with it, each wrapped as <CMD>...</CMD> and sent as one CRLF-terminated ASCII line.
 * ConnectClient clears the cached host details, connects, then calls GetVersion, which sends a
 * PROGRAM request and pumps window messages for up to a second until PROGRAMRESPONSE fills in the
 * host's name and API version. Incoming data is appended to a shared buffer, split into complete
 * records and passed to handlers on the main form's thread; these update RigInterface fields or
 * the text of ControlToUpdate. Entity lookups, the bulk QSO transfer and the CW keying commands
 * are all built on Send and choose their commands by comparing the host API version with 0.7.
 * Initialize must run before the first connection so that the data handler, line terminator and
 * encoding are in place.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using AuroraEngine;

namespace ZalleDor
{
	/// <summary>
	/// Holds only static members, so the connection, the receive buffer and the cached host details
	/// are shared by every caller in the process.
	/// </summary>
	internal class N3FJPAPIClient
	{
		/// <summary>
		/// Matches ClientAction so that a record received off the UI thread can be marshalled onto
		/// the main form with Invoke.
		/// </summary>
		private delegate void formActionDelegate(string currentRecord);

		public static string APIClientVersion = "0.1";

		public static Client APIClient = new Client();

		/// <summary>
		/// Gates CheckMasterFileForEntity: while false, a lookup only raises the tab event and
		/// sends nothing.
		/// </summary>
		public static bool APIClientEntityLookupEnabled = false;

		/// <summary>
		/// An empty Host makes ConnectClient connect to the local machine's name and store that
		/// name here.
		/// </summary>
		public static string Host = "";

		public static int Port = 1100;

		/// <summary>
		/// Receives status and lookup messages; CheckMasterFileForEntity replaces it on every call,
		/// so responses are written to whichever control asked last.
		/// </summary>
		public static Control ControlToUpdate = new Control();

		/// <summary>
		/// Set when a lookup is sent and cleared by the search and ATNO handlers; while it is
		/// empty, ClientAction ignores both response types.
		/// </summary>
		private static string CurrentEntity = "";

		/// <summary>
		/// Holds received text across DataProcess events until a full &lt;CMD&gt;...&lt;/CMD&gt;
		/// record is present.
		/// </summary>
		private static StringBuilder APIClientbuffer = new StringBuilder();

		/// <summary>
		/// While true, Send writes nothing and incoming data is dropped; CloseClient sets it and
		/// ConnectClient clears it.
		/// </summary>
		private static bool ClientClosingNow = false;

		/// <summary>
		/// 0.0 means no PROGRAMRESPONSE has been received yet; any value below 0.7 selects the
		/// older SEARCH lookup and blocks API transfer.
		/// </summary>
		public static double APIHostVersion = 0.0;

		public static string APIHostProgramName = "";

		public static double APIHostProgramVersion = 0.0;

		private static System.Timers.Timer aTimer = new System.Timers.Timer();

		private static Stopwatch StopWatch = new Stopwatch();

		/// <summary>
		/// Call once before connecting: it attaches the receive handler and sets the CRLF
		/// terminator and ASCII encoding that the framing in ProcessBuffer relies on.
		/// </summary>
		public static void Initialize()
		{
			APIClient.DataProcess += APIClient_DataProcess;
			APIClient.TerminalSignal = "\r\n";
			APIClient.SkipSendCheck = true;
			APIClient.Encoding = Encoding.ASCII;
		}

		public static bool ConnectClient(string host, int port)
		{
			try
			{
				// Refuses to connect when this program's own server already listens on the
				// requested port, and explains to the user how to resolve the clash.
				if (N3FJPTCP.serverTCP.IsRunning && N3FJPTCP.serverTCP.Port == port)
				{
					System.Windows.Forms.MessageBox.Show("This program's server is already running on port " + port + ".  Please click Settings > Application Program Interface (API) to select another port for the client to use (and configure the receiving program similarly) or disable the server to free the port.", "Port Already In Use by Server", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}
				// Clears the cached host details so that values from an earlier host cannot be
				// reused; GetVersion fills them in again after a successful connect.
				APIHostVersion = 0.0;
				APIHostProgramName = "";
				APIHostProgramVersion = 0.0;
				// Only an empty host triggers the defaults: ConnectClient("", 0) connects to
				// Dns.GetHostName() on port 1100 and stores both values, while ConnectClient("",
				// 5000) keeps 5000 and leaves the Port field unchanged.
				if (host == "")
				{
					host = Dns.GetHostName();
					Host = host;
					if (port == 0)
					{
						port = 1100;
						Port = port;
					}
				}
				// Any existing connection is closed first, which sets ClientClosingNow; the flag
				// is then cleared again, otherwise Send and the receive handler would stay silent.
				CloseClient();
				ClientClosingNow = false;
				APIClient.Connect(host, port);
				if (APIClient.Connected)
				{
					// Blocks for up to one second while it waits for the host to report its
					// program name and API version.
					GetVersion();
					return true;
				}
				System.Windows.Forms.MessageBox.Show("This program's client is unable to connect to the server " + host + " on port " + port + " via API.\r\n\r\nPlease start the server program (usually Amateur Contact Log), verify the server is running by clicking Settings > API, make sure the Enable TCP API server check box is checked and then try connecting again from this program.\r\n\r\nIf you continue to have trouble after starting the server, make sure your Internet Protection software isn't blocking the connection.\r\n\r\nTo clear this error message, Click:\r\n\r\n- Settings > Rig Interface and deselect FENVIDEX API.\r\n- Settings > Transmit > CW and deselect FENVIDEX API.\r\n- Settings > API and uncheck the bottom entity check box.", "Unable to Connect to Server", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show("Unable to connect to server " + host + " on port " + port + ".\r\n\r\n" + ex.Message, "Unable to Connect to Server", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
		}

		public static void CloseClient()
		{
			try
			{
				// The blank line is sent before ClientClosingNow is set, because Send drops
				// everything once the flag is true; DoEvents lets pending messages run before and
				// after the socket closes.
				if (APIClient.Connected)
				{
					Send("\r\n");
					ClientClosingNow = true;
					System.Windows.Forms.Application.DoEvents();
					APIClient.Close();
					System.Windows.Forms.Application.DoEvents();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Does nothing while the client is closing. When ConnectIfDisconnected is set, a dropped
		/// connection is reopened first, and if that fails the reason is shown in ControlToUpdate;
		/// any exception is swallowed, so callers must check APIClient.Connected themselves.
		/// </summary>
		public static void Send(string s, bool ConnectIfDisconnected = false)
		{
			try
			{
				if (!ClientClosingNow)
				{
					if (!APIClient.Connected && ConnectIfDisconnected)
					{
						ConnectClient(Host, Port);
					}
					if (APIClient.Connected)
					{
						APIClient.WriteLine(s);
					}
					else if (ConnectIfDisconnected && ControlToUpdate != null)
					{
						ControlToUpdate.Text = "Unable to connect on port " + Port + " for client communication to the server.  Please start the Server program (usually AC Log) or click Settings > Application Program Interface (API) to correct or disable.";
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// The tab event is raised on every call, even for an empty entity or with lookups turned
		/// off. The reply arrives later through ClientAction, and CurrentEntity links it to this
		/// request.
		/// </summary>
		public static void CheckMasterFileForEntity(string entity, Control c, string XMLTag = "COUNTRYWORKED")
		{
			try
			{
				N3FJPTCP.CallTabEvent(entity);
				ControlToUpdate = c;
				if (entity.Length > 0 && APIClientEntityLookupEnabled)
				{
					if (!APIClient.Connected)
					{
						ConnectClient(Host, Port);
					}
					if (APIHostProgramName == "")
					{
						GetVersion();
					}
					CurrentEntity = entity;
					// Hosts below API 0.7, including those that never answered GetVersion, receive
					// a SEARCH for at most one confirmed record under XMLTag; newer hosts get an
					// ATNO query, which always uses COUNTRYWORKED whatever XMLTag is.
					if (APIHostVersion < 0.7)
					{
						Send("<CMD><SEARCH><BAND>" + Variables.currentBand + "</BAND><MODE>" + RigInterface.PH_CWorDig(Variables.currentMode) + "</MODE><" + XMLTag + ">" + entity + "</" + XMLTag + "><CONFIRMED>TRUE</CONFIRMED><MAXRECORDS>1</MAXRECORDS></CMD>");
					}
					else
					{
						Send("<CMD><ATNO><BAND>" + Variables.currentBand + "</BAND><MODE>" + RigInterface.PH_CWorDig(Variables.currentMode) + "</MODE><COUNTRYWORKED>" + entity + "</COUNTRYWORKED></CMD>");
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Polls with DoEvents so that the PROGRAMRESPONSE, which ClientAction hands to the main
		/// form through Invoke, can be processed while this loop waits. After 1000 ms without an
		/// answer it gives up and APIHostVersion stays 0.0.
		/// </summary>
		public static void GetVersion()
		{
			try
			{
				if (APIClient.Connected)
				{
					Send("<CMD><PROGRAM></CMD>");
					Stopwatch stopwatch = new Stopwatch();
					stopwatch.Start();
					while (stopwatch.ElapsedMilliseconds < 1000 && APIHostProgramName == "")
					{
						System.Windows.Forms.Application.DoEvents();
					}
					stopwatch.Stop();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Sends every record in QSOList as its own ADDDIRECT command, then closes the batch.
		/// excludeDupes is passed to the host unchanged as EXCLUDEDUPES.
		/// </summary>
		public static void AddDirect(string excludeDupes = "TRUE")
		{
			try
			{
				// Asks for confirmation only above 8000 records; No is the default button, and
				// choosing it ends the transfer before any connection is made.
				if (QSOList.QSOlist.Count > 8000 && System.Windows.Forms.MessageBox.Show("While you can transfer any number of records via API, it is designed with transferring 8,000 records or less in mind.  Transferring large data sets via API can take a minute or two, depening on the total number of records.  ADIF transfer will be quicker with this large transfer.  Do you wish to continue with the API transfer method?", "Continue with API Transfer Method?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
				{
					return;
				}
				if (!APIClient.Connected)
				{
					ConnectClient(Host, Port);
				}
				if (!APIClient.Connected)
				{
					return;
				}
				if (APIHostProgramName == "" || APIHostVersion == 0.0)
				{
					GetVersion();
				}
				// Hosts below API 0.7 get only an explanation; nothing is sent.
				if (APIHostVersion < 0.7)
				{
					System.Windows.Forms.MessageBox.Show("API Transfer isn't supported in " + APIHostProgramName + " version " + APIHostProgramVersion + ".\r\n\r\nPlease upgrade to the latest version of " + APIHostProgramName + " to utilize this feature.", "API 0.7 or Later Required", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					if (System.Windows.Forms.MessageBox.Show("You are currently connected to " + APIHostProgramName + " on " + Host + ".  Are you sure you want to add your QSO records to this log file?", "Are You Sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
					{
						return;
					}
					// The mapping dialog is shown modally before any record is built.
					new frmADIFExportMapping
					{
						Text = "API Transfer Mapping"
					}.ShowDialog();
					StringBuilder stringBuilder = new StringBuilder();
					for (int i = 0; i < QSOList.QSOlist.Count; i++)
					{
						stringBuilder.Clear();
						// Each record carries STAYOPEN TRUE, and the SQLCLOSE command sent after
						// the loop ends that open state.
						stringBuilder.Append("<CMD><ADDDIRECT>" + StringFunctions.CreateFieldForXMLRecord("EXCLUDEDUPES", excludeDupes) + "<STAYOPEN>TRUE</STAYOPEN>");
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldAge", QSOList.QSOlist[i].fldAge));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldARCI", QSOList.QSOlist[i].fldARCI));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldBand", QSOList.QSOlist[i].fldBand));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldCall", QSOList.QSOlist[i].fldCall));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldCategory", QSOList.QSOlist[i].fldCategory));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldCheck", QSOList.QSOlist[i].fldCheck));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldClass", QSOList.QSOlist[i].fldClass));
						// An empty or null comment is replaced by the form-level comment from
						// ADIF; power is handled the same way further down.
						if (QSOList.QSOlist[i].fldComments == null || QSOList.QSOlist[i].fldComments.Length == 0)
						{
							stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldComments", ADIF.CommentsFromForm));
						}
						else
						{
							stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldComments", QSOList.QSOlist[i].fldComments));
						}
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldComputerName", QSOList.QSOlist[i].fldComputerName));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldContestID", QSOList.QSOlist[i].fldContestID));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldContinent", QSOList.QSOlist[i].fldContinent));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldCountryDXCC", QSOList.QSOlist[i].fldCountryDXCC));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldCountryWorked", QSOList.QSOlist[i].fldCountryWorked));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldCountyR", QSOList.QSOlist[i].fldCountyR));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldCountyS", QSOList.QSOlist[i].fldCountyS));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldCQZone", QSOList.QSOlist[i].fldCQZone));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldDateStr", StringFunctions.DateSlashEnsure(QSOList.QSOlist[i].fldDateStr)));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldFists", QSOList.QSOlist[i].fldFists));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldFrequency", QSOList.QSOlist[i].fldFrequency));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldFuture1", QSOList.QSOlist[i].fldFuture1));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldFuture2", QSOList.QSOlist[i].fldFuture2));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldGridR", QSOList.QSOlist[i].fldGridR));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldGridS", QSOList.QSOlist[i].fldGridS));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldIARUZone", QSOList.QSOlist[i].fldIARUZone));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldInitials", QSOList.QSOlist[i].fldInitials));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldIOTA", QSOList.QSOlist[i].fldIOTA));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldITUZone", QSOList.QSOlist[i].fldITUZone));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldLightHouse", QSOList.QSOlist[i].fldLightHouse));
						// Mode is converted through ADIF.ModeMapping, and the date through
						// DateSlashEnsure, instead of being sent as stored.
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldMode", ADIF.ModeMapping(QSOList.QSOlist[i].fldMode)));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldModeContest", QSOList.QSOlist[i].fldModeContest));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldNameR", QSOList.QSOlist[i].fldNameR));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldNameS", QSOList.QSOlist[i].fldNameS));
						// When OperatorFieldBlank is set, fldOperator is left out entirely.
						// Otherwise it is the user's call or the record's operator, uppercased,
						// with null treated as an empty string.
						if (!ADIF.OperatorFieldBlank)
						{
							if (!ADIF.UserCallInsteadOfOperatorCall)
							{
								stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldOperator", (QSOList.QSOlist[i].fldOperator ?? "").ToUpper()));
							}
							else
							{
								stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldOperator", Variables.userCall.ToUpper()));
							}
						}
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldOther1", QSOList.QSOlist[i].fldOther1));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldOther2", QSOList.QSOlist[i].fldOther2));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldOther3", QSOList.QSOlist[i].fldOther3));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldOther4", QSOList.QSOlist[i].fldOther4));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldOther5", QSOList.QSOlist[i].fldOther5));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldOther6", QSOList.QSOlist[i].fldOther6));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldOther7", QSOList.QSOlist[i].fldOther7));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldOther8", QSOList.QSOlist[i].fldOther8));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldPoints", QSOList.QSOlist[i].fldPoints.ToString()));
						if (QSOList.QSOlist[i].fldPower == null || QSOList.QSOlist[i].fldPower.Length == 0)
						{
							stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldPower", ADIF.PowerFromForm));
						}
						else
						{
							stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldPower", QSOList.QSOlist[i].fldPower));
						}
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldPrecedence", QSOList.QSOlist[i].fldPrecedence));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldPrefix", QSOList.QSOlist[i].fldPrefix));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldPrimaryKey", QSOList.QSOlist[i].fldPrimaryKey.ToString()));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldPropMode", QSOList.QSOlist[i].fldPropMode));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldQSLConfByR", QSOList.QSOlist[i].fldQSLConfByR));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldQSLConfByS", QSOList.QSOlist[i].fldQSLConfByS));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldQSLR", QSOList.QSOlist[i].fldQSLR));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldQSLS", QSOList.QSOlist[i].fldQSLS));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldQTHGroup", QSOList.QSOlist[i].fldQTHGroup));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldRstR", QSOList.QSOlist[i].fldRstR));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldRstS", QSOList.QSOlist[i].fldRstS));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldSatName", QSOList.QSOlist[i].fldSatName));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldSection", QSOList.QSOlist[i].fldSection));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldSerialNoR", QSOList.QSOlist[i].fldSerialNoR));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldSerialNoS", QSOList.QSOlist[i].fldSerialNoS));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldSPC", QSOList.QSOlist[i].fldSPC));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldSPCNum", QSOList.QSOlist[i].fldSPCNum));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldState", QSOList.QSOlist[i].fldState));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldStation", QSOList.QSOlist[i].fldStation));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldTenTen", QSOList.QSOlist[i].fldTenTen));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldTimeOffStr", QSOList.QSOlist[i].fldTimeOffStr));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldTimeOnStr", QSOList.QSOlist[i].fldTimeOnStr));
						stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("fldTransmitterID", QSOList.QSOlist[i].fldTransmitterID));
						// Station_Callsign is added only when ADIF.AddStationCallsign is set.
						if (ADIF.AddStationCallsign)
						{
							stringBuilder.Append(StringFunctions.CreateFieldForXMLRecord("Station_Callsign", Variables.userCall));
						}
						stringBuilder.Append("</CMD>");
						Send(stringBuilder.ToString());
						// Checked after every record so that a lost connection stops the loop. If
						// the connection drops while the third record is sent (i = 2), the message
						// reads "after 2 of N", and the catch below shows it.
						if (!APIClient.Connected)
						{
							throw new Exception("The connection was lost after " + i + " of " + QSOList.QSOlist.Count + " records were sent.");
						}
					}
					// Sent once, after all records: it closes the batch opened by STAYOPEN and
					// asks the host to check its log.
					Send("<CMD><SQLCLOSE></CMD><CMD><CHECKLOG></CMD>");
					string transferText = "transferred to " + APIHostProgramName;
					if (APIHostProgramName.Length == 0)
					{
						transferText = "successfully transferred";
					}
					string noteText = "\r\n\r\nThe receiving program's main list will update after it finishes processing the transferred records.\r\n\r\nDuplicate transferred records are ignored.  Designed for transfer to Amateur Contact Log in mind, each transferred record will be added unless ALL of the following fields match an existing record identically:\r\n\r\n- Call\r\n- Date\r\n- Time On (minute resolution)\r\n- Band\r\n- Mode\r\n- Grid Received\r\n- Grid Sent\r\n- County Received\r\n- County Sent\r\n- State";
					// Reports the full list count; records the host skips as duplicates are not
					// subtracted.
					System.Windows.Forms.MessageBox.Show(QSOList.QSOlist.Count + " records " + transferText + "." + noteText, "QSO Records Successfully Transferred", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show("Unable to transfer direct via API.\r\n\r\n" + ex.Message, "Unable to Transfer Direct via API", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Raised by the client library for each block of received data. Data that arrives during
		/// CloseClient is discarded rather than parsed.
		/// </summary>
		private static void APIClient_DataProcess(object sender, DataProcessEventArgs e)
		{
			try
			{
				if (!ClientClosingNow)
				{
					APIClientbuffer.Append(e.IncomingData.ToString());
					ProcessBuffer();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Removes each complete record from the buffer and dispatches it, keeping any incomplete
		/// tail for the next event. For "&lt;CMD&gt;&lt;X&gt;&lt;/CMD&gt;", startIndex is 0 and
		/// endIndex is 8; Substring(5, 3) yields "&lt;X&gt;", and Remove(0, 14) drops the record
		/// together with anything before it. The values 5 and 6 are the lengths of "&lt;CMD&gt;"
		/// and "&lt;/CMD&gt;".
		/// </summary>
		private static void ProcessBuffer()
		{
			try
			{
				int startIndex = APIClientbuffer.ToString().IndexOf("<CMD>");
				// Nothing to do until a start marker is present and the buffer holds more than
				// that marker alone.
				if (startIndex <= -1 || APIClientbuffer.Length <= 5)
				{
					return;
				}
				int endIndex = APIClientbuffer.ToString().IndexOf("</CMD>", startIndex + 5);
				// Stops as soon as no closing marker follows, so a tail such as "<CMD><AT" stays
				// in the buffer until more data arrives.
				while (startIndex > -1 && endIndex > -1)
				{
					string currentRecord = APIClientbuffer.ToString().Substring(startIndex + 5, endIndex - startIndex - 5);
					APIClientbuffer.Remove(0, endIndex + 6);
					ClientAction(currentRecord);
					startIndex = APIClientbuffer.ToString().IndexOf("<CMD>");
					if (startIndex > -1 && APIClientbuffer.Length > 5)
					{
						endIndex = APIClientbuffer.ToString().IndexOf("</CMD>");
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// When called off the UI thread, it re-invokes itself on the main form through Invoke and
		/// waits. On the UI thread it dispatches on the first response tag found; records with no
		/// known tag are ignored.
		/// </summary>
		public static void ClientAction(string currentRecord)
		{
			try
			{
				if (!N3FJPTCP.f1.InvokeRequired)
				{
					try
					{
						if (currentRecord.IndexOf("<READBMFRESPONSE>") > -1)
						{
							BMFRESPONSE(currentRecord);
						}
						else if (CurrentEntity.Length > 0 && currentRecord.IndexOf("<SEARCHRESPONSE>") > -1)
						{
							SEARCHRESPONSE(currentRecord);
						}
						else if (CurrentEntity.Length > 0 && currentRecord.IndexOf("<ATNORESPONSE>") > -1)
						{
							ATNORESPONSE(currentRecord);
						}
						else if (currentRecord.IndexOf("<PROGRAMRESPONSE>") > -1)
						{
							PROGRAMRESPONSE(currentRecord);
						}
						else if (currentRecord.IndexOf("<CHANGEFREQRESPONSE>") > -1)
						{
							CHANGEFREQRESPONSE(currentRecord);
						}
					}
					catch
					{
					}
					return;
				}
				formActionDelegate d = ClientAction;
				N3FJPTCP.f1.Invoke(d, currentRecord);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Stores the reported frequency and mode. A frequency that fails to parse sets
		/// numFrequency to 0, and USB or LSB is shown as SSB unless ShowUSBorLSB is set.
		/// </summary>
		private static void BMFRESPONSE(string currentRecord)
		{
			try
			{
				RigInterface.strFrequency = StringFunctions.ParseFieldInXMLRecord(currentRecord, "FREQ");
				double.TryParse(RigInterface.strFrequency, out RigInterface.numFrequency);
				RigInterface.strMode = StringFunctions.ParseFieldInXMLRecord(currentRecord, "MODE");
				if (!RigInterface.ShowUSBorLSB && (RigInterface.strMode == "USB" || RigInterface.strMode == "LSB"))
				{
					RigInterface.strMode = "SSB";
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// An empty SEARCHRESPONSE means the host found no confirmed record, so the entity is
		/// reported as unconfirmed on the current band and mode. A non-empty response shows
		/// nothing. CurrentEntity is cleared in both cases, so later responses are ignored until
		/// the next lookup.
		/// </summary>
		private static void SEARCHRESPONSE(string currentRecord)
		{
			try
			{
				if (currentRecord.IndexOf("<SEARCHRESPONSE></SEARCHRESPONSE>") > -1)
				{
					string Str = "API connected log";
					if (APIHostProgramName.Length > 0)
					{
						Str = APIHostProgramName;
						// A fixed owner prefix is stripped from the host's program name before it
						// is shown; if the host gave no name, a generic label is used.
						Str = Str.Replace("FENVIDEX's ", "");
					}
					FormFunctions.SetTextToControl(N3FJPTCP.f1, ControlToUpdate, CurrentEntity + " is unconfirmed in your " + Str + " file on " + Variables.currentBand + " " + RigInterface.PH_CWorDig(Variables.currentMode) + "!");
					FormFunctions.SetNewControlColor(N3FJPTCP.f1, ControlToUpdate, ControlToUpdate.ForeColor, Color.DarkSeaGreen);
					// The message is also spoken, but only when voice navigation is on.
					if (Variables.VoiceNavigationEnabled > 0)
					{
						SpeakText speakText = new SpeakText();
						speakText.SpeakASynchronously(ControlToUpdate.Text);
					}
				}
				CurrentEntity = "";
			}
			catch
			{
			}
		}

		/// <summary>
		/// Acts only when the echoed COUNTRYWORKED equals the pending entity, so a late reply to an
		/// earlier lookup shows nothing. It still clears CurrentEntity, which means the reply to
		/// the newer lookup will then be ignored as well.
		/// </summary>
		private static void ATNORESPONSE(string currentRecord)
		{
			try
			{
				if (StringFunctions.ParseFieldInXMLRecord(currentRecord, "COUNTRYWORKED") == CurrentEntity)
				{
					string Value = StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE");
					string Str = "API connected log";
					if (APIHostProgramName.Length > 0)
					{
						Str = APIHostProgramName;
						Str = Str.Replace("FENVIDEX's ", "");
					}
					string message = "";
					// Each known VALUE code selects its own message; any other code leaves message
					// empty and changes neither the control nor its colour.
					if (Value == "ATNO")
					{
						message = " is an All Time New One in your " + Str + " file!";
					}
					else if (Value == "OW" || Value == "OWBMW")
					{
						message = " isn't confirmed on any band or mode in your " + Str + " file!";
					}
					else if (Value == "OC")
					{
						message = " is confirmed, but hasn't been worked on " + Variables.currentBand + " " + RigInterface.PH_CWorDig(Variables.currentMode) + " in your " + Str + " file!";
					}
					else if (Value == "OCBMW")
					{
						message = " is confirmed, but is unconfirmed on " + Variables.currentBand + " " + RigInterface.PH_CWorDig(Variables.currentMode) + " in your " + Str + " file!";
					}
					if (message.Length > 0)
					{
						FormFunctions.SetTextToControl(N3FJPTCP.f1, ControlToUpdate, CurrentEntity + message);
						FormFunctions.SetNewControlColor(N3FJPTCP.f1, ControlToUpdate, ControlToUpdate.ForeColor, Color.DarkSeaGreen);
						if (Variables.VoiceNavigationEnabled > 0)
						{
							SpeakText speakText = new SpeakText();
							speakText.SpeakASynchronously(ControlToUpdate.Text);
						}
					}
				}
				CurrentEntity = "";
			}
			catch
			{
			}
		}

		/// <summary>
		/// Both version strings pass through EnsureOneDecimal before storage. The program name is
		/// set last, and once it is no longer empty, GetVersion's wait loop ends.
		/// </summary>
		private static void PROGRAMRESPONSE(string currentRecord)
		{
			try
			{
				APIHostProgramVersion = EnsureOneDecimal(StringFunctions.ParseFieldInXMLRecord(currentRecord, "VER"));
				APIHostVersion = EnsureOneDecimal(StringFunctions.ParseFieldInXMLRecord(currentRecord, "APIVER"));
				APIHostProgramName = StringFunctions.ParseFieldInXMLRecord(currentRecord, "PGM");
			}
			catch
			{
			}
		}

		/// <summary>
		/// Only the BANDOVERLAP value is acted on; any other value is ignored.
		/// </summary>
		private static void CHANGEFREQRESPONSE(string currentRecord)
		{
			try
			{
				if (StringFunctions.ParseFieldInXMLRecord(currentRecord, "VALUE") == "BANDOVERLAP")
				{
					ControlToUpdate.Text = "Band Overlap Prevented at Rig Interface Server.";
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Keeps every digit and the first '.', then parses with the invariant culture. "2.3.1"
		/// becomes "2.31" (2.31), and "v0.7b" becomes "0.7". A string with no digits, or a null one
		/// (through the catch), gives 0.0.
		/// </summary>
		private static double EnsureOneDecimal(string s)
		{
			string digits = "";
			int decimalCount = 0;
			double value = 0.0;
			int digit = 0;
			try
			{
				for (int i = 0; i < s.Length; i++)
				{
					if (s.Substring(i, 1) == ".")
					{
						decimalCount++;
					}
					if (s.Substring(i, 1) == "." || int.TryParse(s.Substring(i, 1), out digit))
					{
						// A second or later '.' is counted but not copied, so the result always
						// has at most one decimal point.
						if (decimalCount < 2 || s.Substring(i, 1) != ".")
						{
							digits += s.Substring(i, 1);
						}
					}
				}
				double.TryParse(digits, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
				return value;
			}
			catch
			{
				return 0.0;
			}
		}

		/// <summary>
		/// Expands macros before sending: '$' becomes the call field, '*' the RST sent (empty or
		/// "599" is sent as "5NN"), and '#' the next serial number. With a call field of "abc" and
		/// an empty RST, "TU $ *" is sent as "TU ABC 5NN".
		/// </summary>
		public static void CWSend(string s)
		{
			try
			{
				s = s.Replace("$", CW.CallField);
				string rst = CW.RSTSentField;
				if (CW.RSTSentField.Length == 0 || CW.RSTSentField == "599")
				{
					rst = "5NN";
				}
				s = s.Replace("*", rst);
				s = s.Replace("#", MainWorker.DetermineSerialNumberSent(false));
				Send("<CMD><CWSEND><VALUE>" + s.ToUpper() + "</VALUE></CMD>", ConnectIfDisconnected: true);
				// The version check comes after the send, so the host receives the command before
				// the user is warned that API 0.7 or later is needed.
				if (APIHostProgramName == "" || APIHostVersion == 0.0)
				{
					GetVersion();
				}
				if (APIHostVersion < 0.7 && APIClient.Connected)
				{
					System.Windows.Forms.MessageBox.Show("CW via API isn't supported in " + APIHostProgramName + " version " + APIHostProgramVersion + ".\r\n\r\nPlease upgrade to the latest version of " + APIHostProgramName + " to utilize this feature.", "API 0.7 or Later Required", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch
			{
			}
		}

		public static void CWStop()
		{
			try
			{
				// Like the other CW commands below, this one reconnects if needed and fails
				// silently when no connection can be made.
				Send("<CMD><CWSTOP></CMD>", ConnectIfDisconnected: true);
			}
			catch
			{
			}
		}

		/// <summary>
		/// speed is sent as given, without validation, and defaults to a change of 1.
		/// </summary>
		public static void CWFaster(string speed = "1")
		{
			try
			{
				Send("<CMD><CWFASTER><VALUE>" + speed + "</VALUE></CMD>", ConnectIfDisconnected: true);
			}
			catch
			{
			}
		}

		public static void CWSlower(string speed = "1")
		{
			try
			{
				Send("<CMD><CWSLOWER><VALUE>" + speed + "</VALUE></CMD>", ConnectIfDisconnected: true);
			}
			catch
			{
			}
		}

		/// <summary>
		/// speed is sent as given, without validation, and defaults to 20.
		/// </summary>
		public static void CWSetSpeed(string speed = "20")
		{
			try
			{
				Send("<CMD><CWSETSPEED><VALUE>" + speed + "</VALUE></CMD>", ConnectIfDisconnected: true);
			}
			catch
			{
			}
		}
	}
}
