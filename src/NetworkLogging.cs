/*
 * Converts a contact record to and from a string of tagged fields, and stores a received record in
 * the local log. CreateStringRecord writes every field in a fixed order. CreateQSORecord reads the
 * same field names back, then rebuilds the date and start time from the current UTC clock wherever
 * the text leaves them out. CheckFileAndSaveRecord adds the record through MainWorker, compares
 * the log's index for that call, date and start time with the record's primary key, then reopens
 * or updates the log file and returns a status word. Each method waits on its own busy flag, so
 * overlapping calls of one method are spaced out while different methods run independently.
 */
using System;
using System.IO.Compression;
using System.Net.Sockets;
using System.Web;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Holds only static members, so the three busy flags and the lock object are shared by every
    /// caller in the process.
    /// </summary>
    class NetworkLogging
    {
        /// <summary>
        /// Set while CheckFileAndSaveRecord is inside MainWorker.AddRecord; another caller of that
        /// method polls it before adding.
        /// </summary>
        private static bool AddingNow = false;
        /// <summary>
        /// Set for the whole body of CreateQSORecord and cleared just before it returns.
        /// </summary>
        private static bool ParsingNow = false;
        /// <summary>
        /// Set for the whole body of CreateStringRecord and cleared just before it returns.
        /// </summary>
        private static bool CreatingStringNow = false;
        public static bool TCPNetworkLogging = false;
        public static bool TCPNetworkClient = false;
        /// <summary>
        /// Taken only around the three polling loops and the claims that follow them, so only one
        /// caller at a time waits for a flag to clear and then sets it.
        /// </summary>
        private static object lockThis = new object();

        /// <summary>
        /// Builds a record by looking up each field name with
        /// StringFunctions.ParseFieldInXMLRecord. The names match those CreateStringRecord writes,
        /// so a string made there reads back field for field, except the date and start time, which
        /// are normalised below.
        /// </summary>
        public static VariablesQSORecord CreateQSORecord(string data)
        {
            // Sometimes Entry and Tx logging updates are overlapped, so wait for previous one to finish
            int z = 0;
            // Polls every 100 ms for at most 100 tries, about 10 seconds, then carries on even if
            // the flag is still set. Holding the lock while polling makes any other caller queue
            // behind this one.
            lock (lockThis)
            {
                while (ParsingNow == true && z < 100)
                {
                    System.Threading.Thread.Sleep(100);
                    z++;
                }
                // Claimed under the lock once the wait is over, so no other caller can claim it
                // between the check and this line; reset near the end of the method.
                ParsingNow = true;
            }

            VariablesQSORecord QSO = new VariablesQSORecord();
            QSO.fldAge = StringFunctions.ParseFieldInXMLRecord(data, "fldAge");
            QSO.fldARCI = StringFunctions.ParseFieldInXMLRecord(data, "fldARCI");
            QSO.fldBand = StringFunctions.ParseFieldInXMLRecord(data, "fldBand");
            QSO.fldCall = StringFunctions.ParseFieldInXMLRecord(data, "fldCall");
            QSO.fldCategory = StringFunctions.ParseFieldInXMLRecord(data, "fldCategory");
            QSO.fldCheck = StringFunctions.ParseFieldInXMLRecord(data, "fldCheck");
            QSO.fldClass = StringFunctions.ParseFieldInXMLRecord(data, "fldClass");
            QSO.fldComments = StringFunctions.ParseFieldInXMLRecord(data, "fldComments");
            QSO.fldComputerName = StringFunctions.ParseFieldInXMLRecord(data, "fldComputerName");
            QSO.fldContestID = StringFunctions.ParseFieldInXMLRecord(data, "fldContestID");
            QSO.fldContinent = StringFunctions.ParseFieldInXMLRecord(data, "fldContinent");
            QSO.fldCountryDXCC = StringFunctions.ParseFieldInXMLRecord(data, "fldCountryDXCC");
            QSO.fldCountryWorked = StringFunctions.ParseFieldInXMLRecord(data, "fldCountryWorked");
            QSO.fldCountyR = StringFunctions.ParseFieldInXMLRecord(data, "fldCountyR");
            QSO.fldCountyS = StringFunctions.ParseFieldInXMLRecord(data, "fldCountyS");
            QSO.fldCQZone = StringFunctions.ParseFieldInXMLRecord(data, "fldCQZone");

            // Only the day part of the parsed text is kept, and the time of day is borrowed from
            // now; an empty field therefore gives today's UTC date. Text that TryParse rejects
            // leaves myD at DateTime.MinValue, so the result becomes 0001/01/01.
            QSO.fldDateStr = StringFunctions.ParseFieldInXMLRecord(data, "fldDateStr");
            DateTime myDT = DateTime.UtcNow;
            if (QSO.fldDateStr.Length > 0)
            {
                DateTime myD;
                DateTime.TryParse(QSO.fldDateStr, out myD);
                myDT = myD.Date + myDT.TimeOfDay;
            }
            // In a .NET custom format the slash stands for the culture's date separator, so on
            // some machines the text handed to DateSlashEnsure carries another separator.
            QSO.fldDateStr = StringFunctions.DateSlashEnsure(myDT.ToString("yyyy/MM/dd"));

            QSO.fldFists = StringFunctions.ParseFieldInXMLRecord(data, "fldFists");
            QSO.fldFrequency = StringFunctions.ParseFieldInXMLRecord(data, "fldFrequency");
            QSO.fldFuture1 = StringFunctions.ParseFieldInXMLRecord(data, "fldFuture1");
            QSO.fldFuture2 = StringFunctions.ParseFieldInXMLRecord(data, "fldFuture2");
            QSO.fldGridR = StringFunctions.ParseFieldInXMLRecord(data, "fldGridR");
            QSO.fldGridS = StringFunctions.ParseFieldInXMLRecord(data, "fldGridS");
            QSO.fldIARUZone = StringFunctions.ParseFieldInXMLRecord(data, "fldIARUZone");
            QSO.fldInitials = StringFunctions.ParseFieldInXMLRecord(data, "fldInitials");
            QSO.fldIOTA = StringFunctions.ParseFieldInXMLRecord(data, "fldIOTA");
            QSO.fldITUZone = StringFunctions.ParseFieldInXMLRecord(data, "fldITUZone");
            QSO.fldLightHouse = StringFunctions.ParseFieldInXMLRecord(data, "fldLightHouse");
            QSO.fldMode = StringFunctions.ParseFieldInXMLRecord(data, "fldMode");
            QSO.fldModeContest = StringFunctions.ParseFieldInXMLRecord(data, "fldModeContest");
            QSO.fldNameR = StringFunctions.ParseFieldInXMLRecord(data, "fldNameR");
            QSO.fldNameS = StringFunctions.ParseFieldInXMLRecord(data, "fldNameS");
            QSO.fldOperator = StringFunctions.ParseFieldInXMLRecord(data, "fldOperator");
            QSO.fldOther1 = StringFunctions.ParseFieldInXMLRecord(data, "fldOther1");
            QSO.fldOther2 = StringFunctions.ParseFieldInXMLRecord(data, "fldOther2");
            QSO.fldOther3 = StringFunctions.ParseFieldInXMLRecord(data, "fldOther3");
            QSO.fldOther4 = StringFunctions.ParseFieldInXMLRecord(data, "fldOther4");
            QSO.fldOther5 = StringFunctions.ParseFieldInXMLRecord(data, "fldOther5");
            QSO.fldOther6 = StringFunctions.ParseFieldInXMLRecord(data, "fldOther6");
            QSO.fldOther7 = StringFunctions.ParseFieldInXMLRecord(data, "fldOther7");
            QSO.fldOther8 = StringFunctions.ParseFieldInXMLRecord(data, "fldOther8");

            // A missing or non-numeric value yields 0, because TryParse writes 0 on failure.
            // Parsing uses the current culture, which matches the ToString in CreateStringRecord
            // on the same machine.
            QSO.fldPoints = 0;
            Double.TryParse(StringFunctions.ParseFieldInXMLRecord(data, "fldPoints"), out QSO.fldPoints);

            QSO.fldPower = StringFunctions.ParseFieldInXMLRecord(data, "fldPower");
            QSO.fldPrecedence = StringFunctions.ParseFieldInXMLRecord(data, "fldPrecedence");
            QSO.fldPrefix = StringFunctions.ParseFieldInXMLRecord(data, "fldPrefix");

            // Same rule: the key falls back to 0, and CheckFileAndSaveRecord later compares this
            // value with the index the log reports.
            QSO.fldPrimaryKey = 0;
            int.TryParse(StringFunctions.ParseFieldInXMLRecord(data, "fldPrimaryKey"), out QSO.fldPrimaryKey);

            QSO.fldPropMode = StringFunctions.ParseFieldInXMLRecord(data, "fldPropMode");
            QSO.fldQSLConfByR = StringFunctions.ParseFieldInXMLRecord(data, "fldQSLConfByR");
            QSO.fldQSLConfByS = StringFunctions.ParseFieldInXMLRecord(data, "fldQSLConfByS");
            QSO.fldQSLR = StringFunctions.ParseFieldInXMLRecord(data, "fldQSLR");
            QSO.fldQSLS = StringFunctions.ParseFieldInXMLRecord(data, "fldQSLS");
            QSO.fldQTHGroup = StringFunctions.ParseFieldInXMLRecord(data, "fldQTHGroup");
            QSO.fldRstR = StringFunctions.ParseFieldInXMLRecord(data, "fldRstR");
            QSO.fldRstS = StringFunctions.ParseFieldInXMLRecord(data, "fldRstS");
            QSO.fldSatName = StringFunctions.ParseFieldInXMLRecord(data, "fldSatName");
            QSO.fldSection = StringFunctions.ParseFieldInXMLRecord(data, "fldSection");
            QSO.fldSerialNoR = StringFunctions.ParseFieldInXMLRecord(data, "fldSerialNoR");
            QSO.fldSerialNoS = StringFunctions.ParseFieldInXMLRecord(data, "fldSerialNoS");
            QSO.fldSPC = StringFunctions.ParseFieldInXMLRecord(data, "fldSPC");
            QSO.fldSPCNum = StringFunctions.ParseFieldInXMLRecord(data, "fldSPCNum");
            QSO.fldState = StringFunctions.ParseFieldInXMLRecord(data, "fldState");
            QSO.fldStation = StringFunctions.ParseFieldInXMLRecord(data, "fldStation");
            QSO.fldTenTen = StringFunctions.ParseFieldInXMLRecord(data, "fldTenTen");
            // The off time is copied as received, with no parsing or reformatting, unlike the
            // start time below.
            QSO.fldTimeOffStr = StringFunctions.ParseFieldInXMLRecord(data, "fldTimeOffStr");

            // The start time is rebuilt on today's UTC date from the parsed time of day and
            // written as HH:mm:ss. For example, "14:05" becomes 14:05:00. An empty field gives the
            // current UTC time, and text that TryParse rejects gives 00:00:00.
            QSO.fldTimeOnStr = StringFunctions.ParseFieldInXMLRecord(data, "fldTimeOnStr");
            // Refreshed so the start time sits on the current clock rather than the date built
            // above; only its time of day reaches the string.
            myDT = DateTime.UtcNow;
            if (QSO.fldTimeOnStr.Length > 0)
            {
                DateTime myT;
                DateTime.TryParse(QSO.fldTimeOnStr, out myT);
                myDT = myDT.Date + myT.TimeOfDay;
            }
            QSO.fldTimeOnStr = myDT.ToString("HH:mm:ss");

            QSO.fldTransmitterID = StringFunctions.ParseFieldInXMLRecord(data, "fldTransmitterID");

            // Reached only when every parse above has returned; the next caller's wait depends on
            // this reset.
            ParsingNow = false;

            return QSO;
        }

        /// <summary>
        /// Writes every field with the same names and in the same order that CreateQSORecord reads,
        /// concatenating one CreateFieldForXMLRecord result per field. The numeric points and key
        /// fields are turned into text first.
        /// </summary>
        public static string CreateStringRecord(VariablesQSORecord qso)
        {
            // Sometimes Entry and Tx logging updates are overlapped, so wait for previous one to finish
            int z = 0;
            // Same 10-second polling as in CreateQSORecord, but on its own flag, so a parse and a
            // serialisation can run at the same time.
            lock (lockThis)
            {
                while (CreatingStringNow == true && z < 100)
                {
                    System.Threading.Thread.Sleep(100);
                    z++;
                }
                CreatingStringNow = true;
            }

            // Fields are appended one after another, so the order of these lines is the order of
            // the fields in the output.
            string data = "";
            data += StringFunctions.CreateFieldForXMLRecord("fldAge", qso.fldAge, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldARCI", qso.fldARCI, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldBand", qso.fldBand, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldCall", qso.fldCall, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldCategory", qso.fldCategory, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldCheck", qso.fldCheck, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldClass", qso.fldClass, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldComments", qso.fldComments, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldComputerName", qso.fldComputerName, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldContestID", qso.fldContestID, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldContinent", qso.fldContinent, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldCountryDXCC", qso.fldCountryDXCC, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldCountryWorked", qso.fldCountryWorked, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldCountyR", qso.fldCountyR, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldCountyS", qso.fldCountyS, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldCQZone", qso.fldCQZone, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldDateStr", qso.fldDateStr, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldFists", qso.fldFists, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldFrequency", qso.fldFrequency, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldFuture1", qso.fldFuture1, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldFuture2", qso.fldFuture2, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldGridR", qso.fldGridR, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldGridS", qso.fldGridS, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldIARUZone", qso.fldIARUZone, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldInitials", qso.fldInitials, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldIOTA", qso.fldIOTA, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldITUZone", qso.fldITUZone, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldLightHouse", qso.fldLightHouse, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldMode", qso.fldMode, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldModeContest", qso.fldModeContest, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldNameR", qso.fldNameR, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldNameS", qso.fldNameS, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldOperator", qso.fldOperator, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldOther1", qso.fldOther1, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldOther2", qso.fldOther2, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldOther3", qso.fldOther3, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldOther4", qso.fldOther4, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldOther5", qso.fldOther5, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldOther6", qso.fldOther6, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldOther7", qso.fldOther7, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldOther8", qso.fldOther8, true);
            // Written with the current culture, so the decimal separator follows the machine's
            // settings; CreateQSORecord parses it the same way.
            data += StringFunctions.CreateFieldForXMLRecord("fldPoints", qso.fldPoints.ToString(), true);
            data += StringFunctions.CreateFieldForXMLRecord("fldPower", qso.fldPower, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldPrecedence", qso.fldPrecedence, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldPrefix", qso.fldPrefix, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldPrimaryKey", qso.fldPrimaryKey.ToString(), true);
            data += StringFunctions.CreateFieldForXMLRecord("fldPropMode", qso.fldPropMode, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldQSLConfByR", qso.fldQSLConfByR, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldQSLConfByS", qso.fldQSLConfByS, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldQSLR", qso.fldQSLR, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldQSLS", qso.fldQSLS, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldQTHGroup", qso.fldQTHGroup, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldRstR", qso.fldRstR, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldRstS", qso.fldRstS, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldSatName", qso.fldSatName, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldSection", qso.fldSection, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldSerialNoR", qso.fldSerialNoR, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldSerialNoS", qso.fldSerialNoS, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldSPC", qso.fldSPC, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldSPCNum", qso.fldSPCNum, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldState", qso.fldState, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldStation", qso.fldStation, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldTenTen", qso.fldTenTen, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldTimeOffStr", qso.fldTimeOffStr, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldTimeOnStr", qso.fldTimeOnStr, true);
            data += StringFunctions.CreateFieldForXMLRecord("fldTransmitterID", qso.fldTransmitterID, true);

            CreatingStringNow = false;

            return data;
        }

        /// <summary>
        /// Adds the record to the log, then compares the index the log reports for this call, date
        /// and start time with the record's own primary key, and uses the result to decide what to
        /// do with the log file. Returns None, Open, Update or Error.
        /// </summary>
        public static string CheckFileAndSaveRecord(VariablesQSORecord qso)
        {
            try
            {
                // Sometimes Entry and Tx logging updates are overlapped, so wait for previous one to finish
                int z = 0;
                // Same 10-second polling, here on the add flag.
                lock (lockThis)
                {
                    while (AddingNow == true && z < 100)
                    {
                        System.Threading.Thread.Sleep(100);
                        z++;
                    }
                    AddingNow = true;
                }
                // The flag is held only around the add, so the index lookup and the file calls
                // below can overlap another caller's add.
                MainWorker.AddRecord(qso, 0);
                AddingNow = false;
                string status = "None";
                // The lookup uses the date and start time exactly as stored in the record, so a
                // record from CreateQSORecord is matched by its normalised texts.
                int myCount = MainWorker.DetermineLastIndexNumberEntered(MainWorker.userPathFile, qso.fldCall, qso.fldDateStr, qso.fldTimeOnStr);
                // For example, with key 42, a count of 40 gives Open and a count of 45 gives
                // Update. A count of 42 gives None, and the log file is left alone.
                if (myCount != qso.fldPrimaryKey)
                {
                    if (myCount < qso.fldPrimaryKey)
                    {
                        status = "Open";
                    }
                    else
                    {
                        status = "Update";
                    }
                }
                if (status.Equals("None"))
                {
                    return status;
                }
                // Open calls OpenLogFile and Update calls UpdateLogFile, both on
                // MainWorker.userPathFile.
                if (status.Equals("Open"))
                {
                    MainWorker.OpenLogFile(MainWorker.userPathFile);
                }
                else
                {
                    MainWorker.UpdateLogFile(MainWorker.userPathFile);
                }
                return status;
            }
            catch
            {
                // Any exception from the add, the lookup or the file calls ends here. Clearing the
                // flag keeps later callers from waiting the full 10 seconds on a flag that nothing
                // else would clear.
                AddingNow = false;
                return "Error";
            }
        }
    }
}
