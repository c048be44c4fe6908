/*
 * Decodes and encodes a framed byte protocol for a battery-bank monitor reached over Bluetooth.
 * Incoming bytes are queued by ReceivedDataBytes, cut into frames by quicklinkCIReadMessage and
 * decoded by quicklinkCIProcessMessages into UsedDevice fields and HomeScreenAlarmList entries.
 * MainDecoderCode is one endless loop: on each pass it parses at most one frame, handles at most
 * one queued message and runs one step of a numeric state machine kept in UsedDevice.CurrentState.
 * The public Start and Request methods only move that state away from the idle value 4, so one
 * exchange with the device runs at a time; the loop then sends the request and waits for an
 * acknowledge, a complete block mask or a timeout. TimeoutUpdate counts UsedDevice.TimeOutCounter
 * down every 500 ms, and every waiting state polls it. Dump reads collect 64-byte blocks in
 * UsedDevice.RawDataDump, and dump writes rebuild that buffer from the decoded fields before
 * sending it back block by block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Xml.Linq;
using System.Collections.ObjectModel;
using System.IO;

namespace Dashboard_Mobile
{
    /// <summary>
    /// Holds the decoder state for one connection. MainDecoderCode and TimeoutUpdate run as
    /// background loops over it, ReceivedDataBytes feeds it bytes, and the public Start and Request
    /// methods queue work for the loop by changing UsedDevice.CurrentState.
    /// </summary>
    public class QuickLinkEncoderDecoder
    {
        /// <summary>
        /// Raw bytes waiting to be cut into frames. ReceivedDataBytes appends to it and the frame
        /// reader removes from its front, and both do so inside a lock on this list, because new
        /// bytes may arrive while MainDecoderCode is consuming older ones.
        /// </summary>
        public List<byte> ReceivedBuffer = new List<byte>();
        /// <summary>
        /// Everything decoded about the connected device, plus the state the protocol engine shares
        /// across methods: CurrentState, TimeOutCounter, ReceivedAck, the block masks and the
        /// RawDataDump buffer used by both dump reads and dump writes.
        /// </summary>
        public ELMEVEXDevice UsedDevice = new ELMEVEXDevice();
        /// <summary>
        /// Most recent frame returned by quicklinkCIReadMessage. It is queued only when its PGN is
        /// non-zero, because the reader hands back a reset message with PGN 0 for a frame that
        /// failed its checks or was cut off.
        /// </summary>
        QuickLink_ci_msg ReceivedMessage;
        /// <summary>
        /// First-in, first-out queue of parsed frames: MainDecoderCode appends at the end and
        /// quicklinkCIProcessMessages takes one from the front per loop pass.
        /// </summary>
        List<QuickLink_ci_msg> ReceivedMessageList = new List<QuickLink_ci_msg>();
        /// <summary>
        /// Each PGN that passed the length check is recorded once, in order of first arrival.
        /// </summary>
        public List<uint> ReceivedPGNs = new List<uint>();
        /// <summary>
        /// Alarm list shown on the home screen. It is not created in this class, so it must be
        /// assigned before decoded messages or idle state 4 read or change it.
        /// </summary>
        public AlarmList HomeScreenAlarmList;
        /// <summary>
        /// Four encoded PIN bytes built by StartLockSequence or StartUnlockSequence and sent by
        /// WriteLockOrUnlockData; each element only ever holds a value below 256 despite the uint
        /// type.
        /// </summary>
        uint[] PINData = new uint[4];
        /// <summary>
        /// First byte of the lock payload: 1 after StartLockSequence, 0 after StartUnlockSequence.
        /// </summary>
        byte LockOrUnlock = 1;
        
        /// <summary>
        /// TimeoutUpdate leaves its loop on the next tick once this is 1.
        /// </summary>
        int StopTimer = 0;
        /// <summary>
        /// Stays 0 until the first bytes arrive; MainDecoderCode idles in one-second steps while it
        /// is 0, and ResetDecoder sets it back to 0.
        /// </summary>
        public int DeviceConnectState = 0;
        /// <summary>
        /// Number of 0x99 end-of-frame bytes added to ReceivedBuffer but not yet read. Each count
        /// lets MainDecoderCode call the frame reader once, and each call lowers it by one whether
        /// or not the frame turned out valid.
        /// </summary>
        int AmountOfMessages = 0;
        /// <summary>
        /// Pattern that UsedDevice.ReceivedDataFrameMask must equal before a dump read counts as
        /// complete. The dump request methods set it, and UpdateReceivedMask defines which bit each
        /// received block sets.
        /// </summary>
        uint ExpectedDataFrameMask = 0;
        /// <summary>
        /// Failed attempts in the function-dump write, counted across states 16 and 18; a value
        /// above two aborts the write.
        /// </summary>
        int Retrys = 0;
        /// <summary>
        /// Reset selector from StartReset; SendResetData maps 0 to 4 to payloads and treats any
        /// other value as a failure.
        /// </summary>
        int TypeOfResetValue = 0;
        /// <summary>
        /// NameChangeString is the name passed to StartDeviceNameChange; NewDeviceNameString is
        /// that name after WriteDeviceName has cut it to at most 32 characters, and it is what
        /// state 25 stores on success.
        /// </summary>
        string NameChangeString, NewDeviceNameString;
        /// <summary>
        /// Mode byte from StartOperatingModeChange, sent as the fifth payload byte by
        /// WriteOperatingMode.
        /// </summary>
        byte OperatingModeChangeByte;
        /// <summary>
        /// Set to 1 by a 0x1FFFC message and cleared in idle state 4, which decides whether to act
        /// on it.
        /// </summary>
        int Resync = 0;
        /// <summary>
        /// Bluetooth name whose stored and on-screen device entries state 25 renames after a
        /// successful name write; it is public and only read in this class.
        /// </summary>
        public string DongleNameString;
        public int indicateOrNotify = 0;

        public string selectedDeviceString = "";

        /// <summary>
        /// Counts UsedDevice.TimeOutCounter down by one every 500 ms until StopTimer is 1. A
        /// waiting state that sets the counter to 4 therefore sees it reach 0 after four ticks,
        /// roughly 2 seconds, and the value 10 used for dump blocks gives roughly 5 seconds.
        /// </summary>
        public async void TimeoutUpdate()
        {
            while (true)
            {
                // Decrementing only from 0 or above lets the counter reach -1 and stay there, so
                // it does not keep falling while no state is waiting on it.
                if(UsedDevice.TimeOutCounter >= 0)
                    UsedDevice.TimeOutCounter -= 1;
                if (this.StopTimer == 1)
                    break;
                // Half-second ticks are the unit of every TimeOutCounter value set in this class.
                await Task.Delay(500);
            }
        }

        /// <summary>
        /// Returns the decoder to its state before a connection: the loop waits for bytes again,
        /// the identification handshake restarts from state 0, and the device name, device ID and
        /// queued messages are dropped.
        /// </summary>
        public void ResetDecoder()
        {
            // With this at 0 the top of MainDecoderCode parks the loop until ReceivedDataBytes
            // delivers bytes again.
            DeviceConnectState = 0;
            // State 0 sends nothing; the next handled message moves it to 1 and starts the NAME
            // request.
            UsedDevice.CurrentState = 0;
            
            UsedDevice.SOLRODOR_DeviceName = null;
            // Clearing the ID lets quicklinkCIProcessMessages restart identification, since it
            // only moves state 0 to 1 while the device ID is 0.
            UsedDevice.SOLRODOR_DeviceID = 0;
            // Messages that were queued for the old session are discarded with it.
            ReceivedMessageList.Clear();
            AmountOfMessages = 0;
        }

        /// <summary>
        /// Appends received bytes to ReceivedBuffer under its lock and counts each 0x99, so
        /// MainDecoderCode knows how many frame reads to attempt. Any call marks the device as
        /// connected, even one without a 0x99; ReceivedBytes must not be null because its Length is
        /// read.
        /// </summary>
        public void ReceivedDataBytes(byte[] ReceivedBytes)
        {
            lock (this.ReceivedBuffer)
            {
                for(int count = 0; count < ReceivedBytes.Length; count+=1)
                {
                    // The add and the count happen under the same lock the decoder holds while
                    // reading, so the count never runs ahead of bytes that are visible to the
                    // reader.
                    this.ReceivedBuffer.Add(ReceivedBytes[count]);

                    // A bare 0x99 closes a frame; inside frames built like those from
                    // SendQuickLinkData a data byte 0x99 travels escaped as 0xA9 0xB9, so each
                    // counted byte stands for one frame end.
                    if(ReceivedBytes[count] == 0x99)
                        this.AmountOfMessages += 1;
                }
            }

            // The first delivery of bytes releases the wait at the top of MainDecoderCode.
            if(this.DeviceConnectState == 0)
            {
                DeviceConnectState = 1;
            }
        }
        
        /// <summary>
        /// Runs forever as the protocol engine of one connection. It starts TimeoutUpdate, then on
        /// each pass turns at most one buffered frame into a message, handles at most one queued
        /// message and executes one step of the switch on UsedDevice.CurrentState. UIDeviceList and
        /// XML are the on-screen device list and the stored device document that states 3 and 25
        /// update; the document is saved to the history file after each change.
        /// </summary>
        public async void MainDecoderCode(ObservableCollection<DeviceList> UIDeviceList, XDocument XML)
        {
            // Starts in state 0, so nothing is sent until quicklinkCIProcessMessages sees the
            // first message and moves the state to 1.
            UsedDevice.CurrentState = 0;

            //Connection/data timeouts
            Task.Run(() =>
            {
                // Started once per MainDecoderCode call; the timeout countdown then runs alongside
                // the loop for as long as StopTimer stays 0.
                TimeoutUpdate();
            });

            // The device list XML is written to this file in LocalApplicationData whenever state 3
            // or state 25 changes it.
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "history");
            // Fresh dump buffer; dump requests clear it and dump replies append to it.
            UsedDevice.RawDataDump = new List<byte>();
            // The loop never exits; each pass ends with the short delay at the bottom.
            while (true)
            {
                // Parks in one-second steps until DeviceConnectState becomes non-zero;
                // ResetDecoder sends the loop back here.
                while(DeviceConnectState == 0)
                    await Task.Delay(1000); // wait until device connected

                //convert data from buffer to messages
                if (this.AmountOfMessages > 0)
                {
                    // Frame parsing removes bytes from ReceivedBuffer, so it takes the same lock
                    // ReceivedDataBytes uses while appending.
                    lock (this.ReceivedBuffer)
                    {
                        this.ReceivedMessage = quicklinkCIReadMessage();
                        // PGN 0 marks a frame the reader rejected or could not finish, so such
                        // frames never reach the queue.
                        if (ReceivedMessage.PGN != 0)
                            this.ReceivedMessageList.Add(ReceivedMessage);
                        // One count is used up per read even for a rejected frame, because each
                        // read consumes bytes up to and including one 0x99.
                        this.AmountOfMessages -= 1;
                    }
                }

                //process any messages received
                if (this.ReceivedMessageList.Count > 0)
                    quicklinkCIProcessMessages(UIDeviceList, XML);

                // State machine: 0 waits for the first message, 1 to 3 identify the device, 4 is
                // idle, 5 resends the information request, 6 to 14 read status, history and
                // function dumps, 15 to 19 and 28 write a function dump, 20 and 21 reset, 22 and
                // 23 lock or unlock, 24 and 25 rename, 26 and 27 change operating mode. Each
                // sending state issues one request and moves to its waiting state in the same
                // pass; each waiting state leaves on an acknowledge, a complete mask or
                // TimeOutCounter reaching 0.
                switch (this.UsedDevice.CurrentState)
                {
                    // Stays here until quicklinkCIProcessMessages moves to 1, so nothing is sent
                    // before the device has sent something.
                    case 0: //do nothing (connect state)
                        break;
                    case 1: //Request NAME
                        // The NAME request goes out again whenever state 2 times out, so it
                        // repeats about every 2 seconds until a reply arrives.
                        SendNAMERequest();
                        Console.WriteLine("SendNAME request, amountofmessages: " + AmountOfMessages.ToString() + " receivedmessages size: " + ReceivedMessageList.Count.ToString());
                        // Four ticks of 500 ms give the device roughly 2 seconds to answer before
                        // state 2 falls back to 1.
                        this.UsedDevice.TimeOutCounter = 4;
                        this.UsedDevice.CurrentState = 2;
                        break;
                    case 2: //Wait for NAME then request data
                        // SOLRODOR_DeviceID is set only by the 0xEE00 NAME reply.
                        if (this.UsedDevice.SOLRODOR_DeviceID != 0)
                        {
                            // SendAll picks its PGN from UseDeprecatedCommands, which the same
                            // NAME reply has just set, so the ID check has to come before the
                            // request.
                            this.UsedDevice.CurrentState = 3;
                            SendAll();
                            Console.WriteLine("Send all");
                            this.UsedDevice.TimeOutCounter = 4;
                        }
                        // Checked after the ID test, and the ID branch resets the counter to 4, so
                        // a reply seen in this pass always wins over a timeout; without a reply,
                        // state 1 sends the NAME request again.
                        if (this.UsedDevice.TimeOutCounter <= 0)
                            this.UsedDevice.CurrentState = 1;
                        break;
                    case 3: //Wait to have device name and update XML
                        // The device name comes from a 0x1F000 reply; until it arrives the else
                        // branch repeats SendAll about every 2 seconds.
                        if (this.UsedDevice.SOLRODOR_DeviceName != null)
                        {
                            // SingleMatch and UpdatedList are always raised together, so both end
                            // as 1 when an existing entry with this Bluetooth name was updated and
                            // as 0 when a new entry is needed.
                            int SingleMatch = 0;
                            int UpdatedList = 0;
                            int i = 0;

                            // Name of the connected Bluetooth peer from the platform service
                            // registered with DependencyService; it is the key that links the
                            // on-screen list, the XML file and rename requests.
                            string BluetoothNameString = Xamarin.Forms.DependencyService.Get<IBluetoothInterface>().GetBluetoothName();
                            Console.WriteLine("Received devicename =" + this.UsedDevice.SOLRODOR_DeviceName + " bluetoothname =" + BluetoothNameString);
                            // Without a Bluetooth name the device cannot be matched, so the
                            // decoder starts over from state 0 and waits for fresh data.
                            if (BluetoothNameString == null)
                            {
                                ResetDecoder();
                                break;
                            }
                            //add device to the current list
                            for (i = 0; i < UIDeviceList.Count; i += 1) // loop whole DeviceList
                            {
                                // Only the first entry with a matching Bluetooth name is updated,
                                // because the loop breaks right after it.
                                if (UIDeviceList.ElementAt(i).BluetoothName == BluetoothNameString)
                                {
                                    UIDeviceList.ElementAt(i).DeviceName = this.UsedDevice.SOLRODOR_DeviceName;
                                    // NAME holds the eight bytes of the 0xEE00 reply in reversed
                                    // order, as stored when that reply was decoded.
                                    UIDeviceList.ElementAt(i).NAME = this.UsedDevice.SOLRODOR_NAMERawBytes;
                                    // The green connect color is not applied while the entry shows
                                    // an alarm, so an alarm color set elsewhere is kept.
                                    if (UIDeviceList.ElementAt(i).AlarmOn != 1)
                                        UIDeviceList.ElementAt(i).ConnectColor = Color.FromHex("00CF00");
                                    // Connect state 2 is the value this code gives to entries
                                    // identified on this connection, both here and in the
                                    // constructor call for new entries below.
                                    UIDeviceList.ElementAt(i).ConnectState = 2;
                                    UIDeviceList.ElementAt(i).DeviceID = this.UsedDevice.SOLRODOR_DeviceID;

                                    SingleMatch += 1;
                                    UpdatedList += 1;
                                    break;
                                }
                            }

                            // No entry with this Bluetooth name yet: one is added to the on-screen
                            // list and one to the XML file. SelectedDevice receives a separate
                            // DeviceList built from the same values, so it is a different object
                            // from the one placed in the list.
                            if (SingleMatch == 0)
                            {
                                UIDeviceList.Add(new DeviceList(BluetoothNameString, this.UsedDevice.SOLRODOR_DeviceName, this.UsedDevice.SOLRODOR_NAMERawBytes, 2, this.UsedDevice.SOLRODOR_DeviceID));
                                this.UsedDevice.SelectedDevice = new DeviceList(BluetoothNameString, this.UsedDevice.SOLRODOR_DeviceName, this.UsedDevice.SOLRODOR_NAMERawBytes, 2, this.UsedDevice.SOLRODOR_DeviceID);
                                // The new record stores the NAME bytes as lowercase hex through
                                // ByteArrayToString and the device ID as decimal text, e.g. 2596.
                                XML.Root.Add(new XElement("DeviceList",
                                    new XElement("BluetoothName", BluetoothNameString),
                                    new XElement("DeviceName", this.UsedDevice.SOLRODOR_DeviceName),
                                    new XElement("NAME", ByteArrayToString(this.UsedDevice.SOLRODOR_NAMERawBytes)),
                                    new XElement("DeviceID", this.UsedDevice.SOLRODOR_DeviceID.ToString())));
                                // Saved at once to the history file path built at the start of the
                                // loop.
                                XML.Save(path);
                            }

                            //update XML file
                            if (UpdatedList > 0)
                            {
                                // Rewrites the stored record of the matched device; only the first
                                // DeviceList element with this Bluetooth name is changed, and the
                                // file is saved once for it.
                                foreach (var device in XML.Descendants("DeviceList"))
                                {
                                    // XElement.Element returns null for a missing child, so every
                                    // stored DeviceList record is expected to carry BluetoothName,
                                    // DeviceName, NAME and DeviceID elements.
                                    if (device.Element("BluetoothName").Value == BluetoothNameString)
                                    {
                                        device.Element("DeviceName").Value = this.UsedDevice.SOLRODOR_DeviceName;
                                        device.Element("NAME").Value = ByteArrayToString(this.UsedDevice.SOLRODOR_NAMERawBytes);
                                        device.Element("DeviceID").Value = this.UsedDevice.SOLRODOR_DeviceID.ToString();
                                        XML.Save(path);
                                        break;
                                    }
                                }
                            }
                            // Identification is complete; from idle, alarm notifications and
                            // resync handling run on every pass and the public Start and Request
                            // methods are accepted.
                            this.UsedDevice.CurrentState = 4;
                        }
                        else
                            if (this.UsedDevice.TimeOutCounter <= 0)
                            {
                                // Repeats the information request until a name reply arrives,
                                // restarting the 2-second wait each time.
                                SendAll();
                                this.UsedDevice.TimeOutCounter = 4;
                            }
                        break;
                    case 4: //idle
                        // Sends one local notification per unseen alarm and marks it seen. Bank
                        // alarms get their bank's display name put in front of the text, which
                        // itself starts with ': ', so a bank 1 high-voltage alarm reads
                        // String_BB1Name followed by ': High Battery Voltage'.
                        if(HomeScreenAlarmList.NotSeenAlarms > 0)
                        {
                            int error = 0;
                            // Entries are changed in place here; none are added to or removed from
                            // Items during this loop.
                            foreach (SOLRODORAlarm x in HomeScreenAlarmList.Items)
                            {
                                if(x.IsSeenState == 0)
                                {
                                    // When the bank's name byte from its service message is still
                                    // 255, the loop stops for this pass; this alarm and any later
                                    // unseen ones keep their unseen state and are tried again on
                                    // the next pass.
                                    switch(x.BankNumber)
                                    {
                                        case 1:
                                            if (UsedDevice.SOLRODOR_BB1Name == 255)
                                                error = 1;
                                            else
                                                x.AlarmString = UsedDevice.String_BB1Name + x.AlarmString;
                                            break;
                                        case 2:
                                            if (UsedDevice.SOLRODOR_BB2Name == 255)
                                                error = 1;
                                            else
                                                x.AlarmString = UsedDevice.String_BB2Name + x.AlarmString;
                                            break;
                                        case 3:
                                            if (UsedDevice.SOLRODOR_BB3Name == 255)
                                                error = 1;
                                            else
                                                x.AlarmString = UsedDevice.String_BB3Name + x.AlarmString;
                                            break;
                                        default:
                                            break;
                                    }
                                    if(error == 1)
                                        break;

                                    // Bank number 0 is what the 0x1F012 handler counts as an error
                                    // entry, so those are announced as errors and every other bank
                                    // number as an alarm.
                                    if (x.BankNumber == 0)
                                        DependencyService.Get<INotificationManager>().SendNotification("Error Occured", x.AlarmString);
                                    else
                                        DependencyService.Get<INotificationManager>().SendNotification("Alarm Triggered", x.AlarmString);
                                    // Marked seen only after its notification is sent, so the
                                    // bank-name prefix is added once and each alarm is announced
                                    // once.
                                    x.IsSeenState = 1;
                                    // Keeping NotSeenAlarms in step lets the outer check skip this
                                    // whole scan once every alarm has been seen.
                                    HomeScreenAlarmList.NotSeenAlarms -= 1;
                                }
                            }
                        }
                        // A resync message is only acted on for device IDs 796 and 798: their bank
                        // data is cleared and the information request is sent again through state
                        // 5. For other IDs the flag stays at 1.
                        if(this.Resync == 1)
                        {
                            if(UsedDevice.SOLRODOR_DeviceID == 796 || UsedDevice.SOLRODOR_DeviceID == 798)
                            {
                                this.Resync = 0;
                                UsedDevice.ClearBanks();
                                UsedDevice.CurrentState = 5;
                            }
                        }
                        break;
                    case 5:
                        // One-shot resend used after a resync; the replies then refill the bank
                        // fields while the loop is already back in idle.
                        SendAll();
                        Console.WriteLine("Send all again");
                        UsedDevice.CurrentState = 4;
                        break;
                    case 6: //send expert status dump request
                        // For device ID 2596 the request also resets ReceivedDataFrameMask and
                        // expects bit 0x00010000, which UpdateReceivedMask sets for a 0x1FFEA
                        // block with an offset between 0 and 63.
                        SendStatusDumpRequest();
                        this.UsedDevice.TimeOutCounter = 4;
                        this.UsedDevice.CurrentState = 7;
                        break;
                    // A timeout sends the whole request again from state 6, which clears
                    // RawDataDump first, so a retry starts from an empty buffer; equality with the
                    // expected mask, not a byte count, ends the wait.
                    case 7: //wait for status dump
                        //Datadump will update whenever all frames have been weceived (fast acknowledge)
                        //Each message is sent with an individual request so there is no checking if a specific messages is missing
                        if (this.UsedDevice.ReceivedDataFrameMask == this.ExpectedDataFrameMask) //wait for specific received datamask
                            this.UsedDevice.CurrentState = 8;
                        else if (this.UsedDevice.TimeOutCounter <= 0)
                            this.UsedDevice.CurrentState = 6;
                        break;
                    case 8: //process status dump
                        // Only device ID 2596 has a status-dump parser; for other IDs the state
                        // returns to idle with the data left unparsed.
                        if (this.UsedDevice.SOLRODOR_DeviceID == 2596) //2596 = ELMEVEX device ID
                            ProcessExpertModularStatusDump();
                        this.UsedDevice.CurrentState = 4;
                        break;
                    case 9: //send expert history dump request
                        // For device ID 2596 the history request resets the mask and expects bit
                        // 0x00000100, set by a 0x1FFE6 block with an offset between 0 and 63.
                        SendHistoryDumpRequest();
                        this.UsedDevice.TimeOutCounter = 4;
                        this.UsedDevice.CurrentState = 10;
                        break;
                    case 10: //wait for history dump
                        // Same wait rule as state 7: the full mask moves on to parsing, a timeout
                        // goes back to state 9 and requests the whole dump again.
                        if (this.UsedDevice.ReceivedDataFrameMask == this.ExpectedDataFrameMask) //wait for specific received datamask
                            this.UsedDevice.CurrentState = 11;
                        else if (this.UsedDevice.TimeOutCounter <= 0)
                            this.UsedDevice.CurrentState = 9;
                        break;
                    case 11: //process history dump
                        // Parsed only for device ID 2596, as with the status dump.
                        if (this.UsedDevice.SOLRODOR_DeviceID == 2596)
                            ProcessExpertModularHistoryDump();
                        this.UsedDevice.CurrentState = 4;
                        break;
                    case 12: //send function dump request
                        // For IDs 536, 537, 544, 545, 796, 798 and 2596 the request also sets the
                        // block mask to wait for: 0xF for four 64-byte blocks or 0x7 for three.
                        SendFunctionDumpRequest();
                        this.UsedDevice.TimeOutCounter = 4;
                        this.UsedDevice.CurrentState = 13;
                        break;
                    case 13: //wait for function dump
                        // Function-dump blocks arrive as 0xD600 or 0x1FFE2 replies, which both map
                        // offset / 64 onto the low mask bits, e.g. offset 0x80 sets 0x4; all four
                        // blocks give 0xF.
                        if (this.UsedDevice.ReceivedDataFrameMask == this.ExpectedDataFrameMask) //wait for specific received datamask
                            this.UsedDevice.CurrentState = 14;
                        else if (this.UsedDevice.TimeOutCounter <= 0)
                            this.UsedDevice.CurrentState = 12;
                        break;
                    case 14: //process function dump
                        // Picks the parser whose byte order and offsets fit the device ID: IDs
                        // 536, 537, 544, 545, 796 and 798 use little-endian layouts and ID 2596 a
                        // big-endian one; any other ID leaves the dump unparsed.
                        switch (this.UsedDevice.SOLRODOR_DeviceID)
                        {
                            case 536://Omni charge 2
                            case 537:
                            case 544:
                            case 545:
                                ProcessSoltatec2FunctionDump();
                                break;
                            case 796://Omni charge DC / BMS
                            case 798:
                                ProcessSoltatecDCFunctionDump();
                                break;
                            case 2596: //CI (Expert modular)
                                ProcessExpertModularFunctionDump();
                                break;
                        }
                        // Every function dump ends in idle, whether or not a parser ran.
                        this.UsedDevice.CurrentState = 4;
                        break;
                    case 15:
                        // Opens a write by sending the prepare command; it clears ReceivedAck
                        // first so state 16 only sees the answer to this command.
                        PrepareFunctionWrite();
                        UsedDevice.CurrentState = 16;
                        this.UsedDevice.TimeOutCounter = 4;
                        break;
                    case 16:
                        // Acknowledge 1 (positive) starts the block transfer, 2 (negative) ends
                        // the write as failed, and a timeout repeats the prepare step. The Retrys
                        // check below runs after these branches, so the third timeout, which makes
                        // Retrys 3, turns into a failure in the same pass.
                        if (this.UsedDevice.ReceivedAck == 1)
                            this.UsedDevice.CurrentState = 17;
                        else if (this.UsedDevice.ReceivedAck == 2)
                        {
                            // A negative answer to the prepare command fails the whole write at
                            // once, without a retry.
                            this.UsedDevice.DumpWriteCompleted = 2;
                            this.UsedDevice.CurrentState = 4;
                        }
                        else if (this.UsedDevice.TimeOutCounter <= 0)
                        {
                            this.UsedDevice.CurrentState = 15;
                            Retrys += 1;
                        }

                        if (Retrys > 2)
                        {
                            UsedDevice.CurrentState = 4;
                            UsedDevice.DumpWriteCompleted = 2;
                        }
                        break;
                    case 17:
                        // Sends the lowest pending 64-byte block of RawDataDump and restarts the
                        // timer at 10 ticks, roughly 5 seconds.
                        SendRawDataBlock();
                        UsedDevice.CurrentState = 18;
                        break;
                    case 18:
                        // The mask only reaches 0 after UpdateSendMask clears the last block on
                        // its acknowledge; state 17 then sends nothing, because SendRawDataBlock
                        // returns on an empty mask, and this check moves on to the finishing
                        // command. Example: mask 0xF needs four positive acknowledges, then one
                        // extra pass through 17 and 18 before state 19.
                        if(UsedDevice.SendDataFrameMask == 0)
                        {
                            UsedDevice.CurrentState = 19;
                            break;
                        }
                        else if (UsedDevice.ReceivedAck == 1)
                        {
                            // A positive acknowledge clears the bit of the block just sent, so
                            // state 17 moves on to the next lowest bit, and Retrys starts again at
                            // 0 for each new block.
                            UpdateSendMask();
                            UsedDevice.CurrentState = 17;
                            Retrys = 0;
                        }
                        else if(UsedDevice.ReceivedAck == 2)
                        {
                            // A negative acknowledge or a timeout resends the same block, since
                            // its bit is still set in the mask.
                            UsedDevice.CurrentState = 17;
                            Retrys += 1;
                        }
                        else if(UsedDevice.TimeOutCounter <= 0)
                        {
                            UsedDevice.CurrentState = 17;
                            Retrys += 1;
                        }

                        // Retrys is shared with state 16 and only reset by a positive block
                        // acknowledge, so more than two failures in a row, counted across prepare
                        // and block steps, end the write as failed.
                        if (Retrys > 2)
                        {
                            UsedDevice.CurrentState = 4;
                            UsedDevice.DumpWriteCompleted = 2;
                        }
                        break;
                    case 19:
                        // Sends the commit command and waits in state 28 for the final
                        // acknowledge.
                        FinalizeFunctionWrite();
                        UsedDevice.CurrentState = 28;
                        break;
                    case 28:
                        // DumpWriteCompleted becomes 1 for a positive final acknowledge and 2 for
                        // a negative one or a timeout; every outcome returns to idle.
                        if (this.UsedDevice.ReceivedAck == 1)
                        {
                            UsedDevice.CurrentState = 4;
                            UsedDevice.DumpWriteCompleted = 1;
                        }
                        else if (this.UsedDevice.ReceivedAck == 2)
                        {
                            UsedDevice.CurrentState = 4;
                            UsedDevice.DumpWriteCompleted = 2;
                        }
                        else if (this.UsedDevice.TimeOutCounter <= 0)
                        {
                            UsedDevice.CurrentState = 4;
                            UsedDevice.DumpWriteCompleted = 2;
                        }
                        break; 
                    case 20:
                        // Sends the payload picked by TypeOfResetValue; ResetCompleted then
                        // reports 1 for a positive acknowledge and 2 for a negative one or a
                        // timeout.
                        SendResetData();
                        UsedDevice.CurrentState = 21;
                        break;
                    case 21:
                        if (this.UsedDevice.ReceivedAck == 1) // positive acknowledge
                        {
                            UsedDevice.ResetCompleted = 1;
                            UsedDevice.CurrentState = 4;
                        }
                        else if (this.UsedDevice.ReceivedAck == 2) // negative acknowledge
                        {
                            UsedDevice.ResetCompleted = 2;
                            UsedDevice.CurrentState = 4;
                        }
                        else if (this.UsedDevice.TimeOutCounter <= 0)
                        {
                            // A timeout reports the same value, 2, as a negative acknowledge, so
                            // this flag alone does not tell the two apart.
                            UsedDevice.ResetCompleted = 2;
                            UsedDevice.CurrentState = 4;
                        }
                        break;
                    case 22:
                        // Sends the encoded PIN together with the lock or unlock byte;
                        // PinUpdateCompleted then reports 1 for positive, 2 for negative and 3 for
                        // a timeout.
                        WriteLockOrUnlockData();
                        UsedDevice.CurrentState = 23;
                        break;
                    case 23:
                        if (this.UsedDevice.ReceivedAck == 1) // positive acknowledge
                        {
                            UsedDevice.PinUpdateCompleted = 1;
                            UsedDevice.CurrentState = 4;
                        }
                        else if (this.UsedDevice.ReceivedAck == 2) // negative acknowledge
                        {
                            UsedDevice.PinUpdateCompleted = 2;
                            UsedDevice.CurrentState = 4;
                        }
                        else if (this.UsedDevice.TimeOutCounter <= 0)
                        {
                            // Unlike the reset flow, a timeout here reports 3, separate from the
                            // negative acknowledge.
                            UsedDevice.PinUpdateCompleted = 3;
                            UsedDevice.CurrentState = 4;
                        }
                        break;
                    case 24:   //same as befor but for name change
                        // WriteDeviceName stores the possibly shortened name in
                        // NewDeviceNameString, which state 25 saves only after a positive
                        // acknowledge.
                        WriteDeviceName();
                        this.UsedDevice.CurrentState = 25;
                        break;
                    case 25:
                        if (this.UsedDevice.ReceivedAck == 1)
                        {
                            this.UsedDevice.NameChangeCompleted = 1;
                            // On success the new name is written wherever it is shown: the first
                            // XML record whose BluetoothName equals DongleNameString, after which
                            // the file is saved, and then the on-screen list.
                            foreach (var device in XML.Descendants("DeviceList"))
                            {
                                if (device.Element("BluetoothName").Value == DongleNameString)
                                {
                                    device.Element("DeviceName").Value = NewDeviceNameString;
                                    XML.Save(path);
                                    break;
                                }
                            }
                            
                            // Every on-screen entry with the dongle name is renamed, not only the
                            // first, unlike the XML loop above which stops at its first match.
                            foreach (DeviceList device in UIDeviceList)
                            {
                                if (device.BluetoothName == DongleNameString)
                                    device.DeviceName = this.NewDeviceNameString;
                            }
                            UsedDevice.CurrentState = 4;
                        }

                        else if (this.UsedDevice.ReceivedAck == 2)
                        {
                            // NameChangeCompleted 2 means a negative acknowledge and 3 a timeout;
                            // neither outcome changes the stored or displayed name.
                            this.UsedDevice.NameChangeCompleted = 2;
                            this.UsedDevice.CurrentState = 4;
                        }
                        else if (this.UsedDevice.TimeOutCounter <= 0)
                        {
                            this.UsedDevice.NameChangeCompleted = 3;
                            this.UsedDevice.CurrentState = 4;
                        }
                        break;
                    case 26:
                        // Sends the mode byte; OperatingModeChangeCompleted then reports 1, 2 or 3
                        // like the rename and PIN flows. The decoded operating mode only changes
                        // when a later 0x1F00E message reports it.
                        this.WriteOperatingMode();
                        this.UsedDevice.CurrentState = 27;
                        break;
                    case 27:
                        if (this.UsedDevice.ReceivedAck == 1)
                        {
                            this.UsedDevice.OperatingModeChangeCompleted = 1;
                            this.UsedDevice.CurrentState = 4;
                        }
                        else if (this.UsedDevice.ReceivedAck == 2)
                        {
                            this.UsedDevice.OperatingModeChangeCompleted = 2;
                            this.UsedDevice.CurrentState = 4;
                        }
                        else if (this.UsedDevice.TimeOutCounter <= 0)
                        {
                            this.UsedDevice.OperatingModeChangeCompleted = 3;
                            this.UsedDevice.CurrentState = 4;
                        }
                        break;
                    default:
                        break;
                }
                // Gives the calling thread a turn between passes.
                await Task.Delay(1);
            }
        }

        /// <summary>
        /// Handles the oldest queued message. The first message handled on a connection also starts
        /// the NAME handshake; messages whose data is null or shorter than MinimumDataLength are
        /// dropped; the rest are decoded by PGN into UsedDevice fields and alarm list changes. Only
        /// one message is handled per call, so MainDecoderCode drains the queue one per loop pass.
        /// </summary>
        void quicklinkCIProcessMessages(ObservableCollection<DeviceList> UsedList, XDocument UsedXML)
        {
            if(this.ReceivedMessageList.Count != 0)
            {
                // The first message of a connection, whatever its PGN, starts identification by
                // moving state 0 to 1.
                if (this.UsedDevice.SOLRODOR_DeviceID == 0 && this.UsedDevice.CurrentState == 0)
                    this.UsedDevice.CurrentState = 1;

                QuickLink_ci_msg ReceivedMessage = this.ReceivedMessageList.First();
                this.ReceivedMessageList.RemoveAt(0);
                // MinimumDataLength covers the highest byte index each handler below reads, so the
                // handlers can index Data without their own range checks; a dropped message is not
                // recorded in ReceivedPGNs either.
                if (ReceivedMessage.Data == null || ReceivedMessage.Data.Count < MinimumDataLength(ReceivedMessage.PGN))
                    return;
                // hours and minutes are scratch values shared by the three time-remaining
                // conversions.
                int hours, minutes;
                switch (ReceivedMessage.PGN)
                    {
                        case 0xD600: //suite read data message1
                            // The block offset is little-endian in bytes 0 and 1, and bytes 0 to 3
                            // form a header that is removed before the payload is appended. The
                            // payload goes to the end of RawDataDump in arrival order; the offset
                            // only selects the mask bit. Each block also restarts the timeout, so
                            // a transfer is not cut off while blocks keep arriving.
                            ushort offset1 = (ushort)((ReceivedMessage.Data[1] << 8) | ReceivedMessage.Data[0]);
                            this.UpdateReceivedMask(offset1, 0);
                            ReceivedMessage.Data.RemoveRange(0, 4);
                            this.UsedDevice.RawDataDump.AddRange(ReceivedMessage.Data);
                            this.UsedDevice.TimeOutCounter = 4;
                            break;
                        case 0xE800: //acknowledge
                            int solrodor;
                            byte PGN1;
                            byte PGN2;
                            solrodor = ReceivedMessage.Data[7];
                            PGN1 = ReceivedMessage.Data[6];
                            PGN2 = ReceivedMessage.Data[5];
                            // Byte 0 selects the result: 0 sets ReceivedAck to 1 (positive), 1
                            // sets it to 2 (negative), and any other value leaves ReceivedAck as
                            // it was.
                            if (ReceivedMessage.Data[0] == 0)
                                this.UsedDevice.ReceivedAck = 1;
                            else if(ReceivedMessage.Data[0] == 1)
                                this.UsedDevice.ReceivedAck = 2;
                        break;
                        case 0xEE00:
                            // The device ID is bits 0 to 12 of the little-endian word in bytes 6
                            // and 7; e.g. bytes 0x24, 0x0A give 0x0A24 = 2596, and the mask drops
                            // the top three bits of byte 7.
                            this.UsedDevice.SOLRODOR_DeviceID = (ushort)(((ReceivedMessage.Data[7]) << 8 | ReceivedMessage.Data[6]) & 0x1FFF);
                            // Byte 5 becomes the brand ID, and bytes 0 to 3 below form a
                            // little-endian 32-bit identity value.
                            this.UsedDevice.SOLRODOR_BrandID = (byte)ReceivedMessage.Data[5];
                            this.UsedDevice.SOLRODOR_Identity = (UInt32)((ReceivedMessage.Data[3] << 24) | (ReceivedMessage.Data[2] << 16) | (ReceivedMessage.Data[1] << 8) | (ReceivedMessage.Data[0]));
                            this.UsedDevice.SOLRODOR_SerialNumber = (UInt32)(-UsedDevice.SOLRODOR_Identity);
                            // List<byte>.Reverse reverses the list in place, so the stored NAME
                            // bytes run from byte 7 down to byte 0; the ID and identity above were
                            // read before the reversal and are not affected.
                            ReceivedMessage.Data.Reverse();
                            this.UsedDevice.SOLRODOR_NAMERawBytes = ReceivedMessage.Data.ToArray();
                            // This choice steers every sending method between its two PGNs; the
                            // 0x1F002 version reply can later switch device ID 2596 back to the
                            // newer commands.
                            if(UsedDevice.SOLRODOR_DeviceID == 2596)
                                UsedDevice.UseDeprecatedCommands = 1; 
                                //expert modular response faster (and seems to behave better) using older DC decoding messages
                            else
                                UsedDevice.UseDeprecatedCommands = 0;
                            break;
                        case 0x1F000: //device name response
                            if (this.ReceivedMessage.Data == null || this.ReceivedMessage.Data.Count < 32)
                                break;
                            this.UsedDevice.SOLRODOR_DeviceName = Encoding.UTF8.GetString(this.ReceivedMessage.Data.ToArray(),0,32); //only copy relevant part (common helper problem math isnt very good)
                            // NUL characters are removed wherever they occur, so zero padding up
                            // to 32 bytes, as WriteDeviceName sends it, does not end up in the
                            // displayed name.
                            this.UsedDevice.SOLRODOR_DeviceName = this.UsedDevice.SOLRODOR_DeviceName.Replace("\0", string.Empty);
                            break;
                        case 0x1F002: //Version information
                            // Four little-endian 16-bit version numbers in bytes 0 to 7.
                            this.UsedDevice.SOLRODOR_FirmwareVersion = (UInt16)(ReceivedMessage.Data[1] << 8 | ReceivedMessage.Data[0]);
                            this.UsedDevice.SOLRODOR_HardwareVersion = (UInt16)(ReceivedMessage.Data[3] << 8 | ReceivedMessage.Data[2]);
                            this.UsedDevice.SOLRODOR_BootloaderVersion = (UInt16)(ReceivedMessage.Data[5] << 8 | ReceivedMessage.Data[4]);
                            this.UsedDevice.SOLRODOR_AuxiliaryVersion = (UInt16)(ReceivedMessage.Data[7] << 8 | ReceivedMessage.Data[6]);
                            // Device ID 2596 with firmware above 105 uses the newer commands even
                            // though its NAME reply selected the older ones; a NAME reply handled
                            // after this one sets the older commands again.
                            if(UsedDevice.SOLRODOR_DeviceID == 2596 && UsedDevice.SOLRODOR_FirmwareVersion > 105)
                                UsedDevice.UseDeprecatedCommands = 0;
                            break;
                        case 0x1F00E: //Operation mode and password
                            // Byte 0 is the operating mode and the top two bits of byte 3 the
                            // installer lock; lock values 2 and 3 leave the boolean unchanged.
                            this.UsedDevice.SOLRODOR_OperatingMode = (byte)ReceivedMessage.Data[0];
                            this.UsedDevice.SOLRODOR_InstallerLock = (byte)((ReceivedMessage.Data[3] & 0xC0) >> 6);
                            if(this.UsedDevice.SOLRODOR_InstallerLock == 0)
                                this.UsedDevice.Bool_InstallerLock = false;
                            else if (this.UsedDevice.SOLRODOR_InstallerLock == 1)
                                this.UsedDevice.Bool_InstallerLock = true;

                            // Mode 11 sets the night-mode flag; any other mode clears it.
                            if (this.UsedDevice.SOLRODOR_OperatingMode == 11)
                                this.UsedDevice.Bool_NightModeOn = true;
                            else
                                this.UsedDevice.Bool_NightModeOn = false;
                            break;
                        case 0x1F012: //DM_Historic2 / 'Sticky' Error Warning Message
                            int SingleMatch = 0;
                            int ErrorCount = 0;
                            // ErrorCount counts the list entries with bank number 0, the error
                            // entries this message keeps in step with the device.
                            foreach (SOLRODORAlarm a in this.HomeScreenAlarmList.Items)
                            {
                                if (a.BankNumber == 0)
                                    ErrorCount += 1;
                            }
                            // Byte 0 is the number of active errors, and bytes 1.. are their
                            // codes. The list is updated only when that count differs from the
                            // number of error (bank 0) alarms in the list.
                            if(ErrorCount != ReceivedMessage.Data[0])
                            {
                                // Example: one error entry with code 10 in the list and data {2,
                                // 10, 52}: code 10 is already present and skipped, and 52 is added
                                // as 'AC in High Voltage Error'. The presence test compares
                                // against every alarm in the list, but the bank alarms added in
                                // this method use values from 11100 up, above any one-byte code.
                                if(ErrorCount < ReceivedMessage.Data[0])
                                {
                                    // The index + 1 < Data.Count bound stops early when the count
                                    // byte claims more codes than the message carries.
                                    for (byte index = 0; index < ReceivedMessage.Data[0] && index + 1 < ReceivedMessage.Data.Count; index+=1)
                                    {
                                        SingleMatch = 0;
                                        foreach (SOLRODORAlarm x in this.HomeScreenAlarmList.Items)
                                        {
                                            if(x.SOLRODORValue == ReceivedMessage.Data[index + 1])
                                            {
                                                SingleMatch = 1;
                                                break;
                                            }
                                        }
                                        if(SingleMatch == 0)
                                        {
                                            // Codes without a case here add nothing, so the counts
                                            // keep differing and this scan repeats on each later
                                            // 0x1F012 message.
                                            switch(ReceivedMessage.Data[index + 1])
                                            {
                                                case 1: //Converter Overload
                                                    this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm("Converter Overload Error", ReceivedMessage.Data[index + 1]));
                                                    break;
                                                case 2: //Converter High Temperature
                                                    this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm("Converter High Temperature Error", ReceivedMessage.Data[index + 1]));
                                                    break;
                                                case 10: //Low Batt protect
                                                    this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm("Low Battery Protect Error", ReceivedMessage.Data[index + 1]));
                                                    break;
                                                case 11: //Low Batt Voltage
                                                    this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm("Low Battery Voltage Error", ReceivedMessage.Data[index + 1]));
                                                    break;
                                                case 12: //High Batt Voltage
                                                    this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm("High Battery Voltage Error", ReceivedMessage.Data[index + 1]));
                                                    break;
                                                case 15: //High Batt Ripple
                                                    this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm("High Battery Ripple Error", ReceivedMessage.Data[index + 1]));
                                                    break;
                                                case 16: //Low Btt Temperature
                                                    this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm("Low Battery Temperature Error", ReceivedMessage.Data[index + 1]));
                                                    break;
                                                case 17: //High Batt Temperature
                                                    this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm("High Battery Temperature Error", ReceivedMessage.Data[index + 1]));
                                                    break;
                                                case 20: //Reverse Batt
                                                    this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm("Reverse Battery Error", ReceivedMessage.Data[index + 1]));
                                                    break;
                                                case 51: //AC In Low Voltage
                                                    this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm("AC in Low Voltage Error", ReceivedMessage.Data[index + 1]));
                                                    break;
                                                case 52: //AC In High Voltage
                                                    this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm("AC in High Voltage Error", ReceivedMessage.Data[index + 1]));
                                                    break;
                                                case 79: //Charge Program
                                                    this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm("Charge Program Error", ReceivedMessage.Data[index + 1]));
                                                    break;
                                                case 93: //Fuse Blown
                                                    this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm("Fuse Blown Error", ReceivedMessage.Data[index + 1]));
                                                    break;
                                                case 98: //Hardware Error
                                                    this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm("Hardware Error", ReceivedMessage.Data[index + 1]));
                                                    break;
                                                case 99: //Code Defined Error
                                                    this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm("Unknown Error", ReceivedMessage.Data[index + 1]));
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                    }
                                }
                                else if(ErrorCount > ReceivedMessage.Data[0])
                                {
                                    // Removal branch: every error entry (bank 0) whose code is not
                                    // among the reported codes is collected, then removed after
                                    // the scan, so Items is not changed while it is being
                                    // enumerated. With a count byte of 0 the inner loop never runs
                                    // and every error entry is removed.
                                    List<ushort> Removed = new List<ushort>();
                                    foreach (SOLRODORAlarm x in this.HomeScreenAlarmList.Items)
                                    {
                                        for(int index = 0;index < ReceivedMessage.Data[0] && index + 1 < ReceivedMessage.Data.Count; index += 1)
                                        {
                                            SingleMatch = 0;
                                            if (x.SOLRODORValue == ReceivedMessage.Data[index + 1])
                                            {
                                                SingleMatch = 1;
                                                break;
                                            }
                                        }
                                        if(SingleMatch == 0 && x.BankNumber == 0)
                                        {
                                            Removed.Add(x.SOLRODORValue);
                                        }
                                    }
                                    if(Removed.Count > 0)
                                    {
                                        foreach (ushort x in Removed)
                                        {
                                            this.HomeScreenAlarmList.RemoveElement(x);
                                        }
                                    }
                                }
                            }
                            break;
                        case 0x1F018: //Battery Bank 1 Status Message
                            // Bank 1 status: bytes 2 and 3 hold the little-endian voltage, 4 to 6
                            // a 24-bit current, 7 the temperature, and bytes 0 and 1 six 2-bit
                            // condition fields. Each condition is compared with its stored
                            // previous value before that value is overwritten below, so an alarm
                            // is added only on a change to 1 and removed only on a change to 0;
                            // values 2 and 3 are stored without touching the list.
                            this.UsedDevice.SOLRODOR_BB1Voltage = (ushort)((ReceivedMessage.Data[3] << 8) | ReceivedMessage.Data[2]);
                            this.UsedDevice.SOLRODOR_BB1Current = (UInt32)(ReceivedMessage.Data[6] << 16 | ReceivedMessage.Data[5] << 8 | ReceivedMessage.Data[4]);
                            this.UsedDevice.SOLRODOR_BB1Temp = (byte)ReceivedMessage.Data[7];

                        // High temperature is bits 2 and 3 of byte 1, e.g. byte 1 = 0x04 gives 1
                        // and adds alarm value 11105; bank 1 alarms use values 11100 to 11110.
                        if(this.UsedDevice.SOLRODOR_BB1HighTemperature != (byte)((ReceivedMessage.Data[1] & 0x0C) >> 2))
                        {
                            if((byte)((ReceivedMessage.Data[1] & 0x0C) >> 2) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": High Battery Temperature", 11105, 1));
                            else if((byte)((ReceivedMessage.Data[1] & 0x0C) >> 2) == 0)
                                this.HomeScreenAlarmList.RemoveElement(11105);
                        }

                        // Low temperature: bits 0 and 1 of byte 1, alarm value 11104.
                        if(this.UsedDevice.SOLRODOR_BB1LowTemperature != (byte)(ReceivedMessage.Data[1] & 0x03))
                        {
                            if((byte)(ReceivedMessage.Data[1] & 0x03) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": Low Battery Temperature", 11104, 1));
                            else if((byte)(ReceivedMessage.Data[1] & 0x03) == 0)
                                this.HomeScreenAlarmList.RemoveElement(11104);
                        }

                        // Byte 0 packs four fields from the top: discharge current in bits 6 and
                        // 7, charge current in 4 and 5, high voltage in 2 and 3, low voltage in 0
                        // and 1.
                        if(this.UsedDevice.SOLRODOR_BB1HighDischargeCurrent != (byte)((ReceivedMessage.Data[0] & 0xC0) >> 6))
                        {
                            // High discharge current, alarm value 11102; e.g. byte 0 = 0x40 gives
                            // 1.
                            if((byte)((ReceivedMessage.Data[0] & 0xC0) >> 6) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": High Discharge Current", 11102, 1));
                            else if((byte)((ReceivedMessage.Data[0] & 0xC0) >> 6) == 0)
                                this.HomeScreenAlarmList.RemoveElement(11102);
                        }

                        // High charge current: bits 4 and 5 of byte 0, alarm value 11103.
                        if(this.UsedDevice.SOLRODOR_BB1HighChargeCurrent != (byte)((ReceivedMessage.Data[0] & 0x30) >> 4))
                        {
                            if((byte)((ReceivedMessage.Data[0] & 0x30) >> 4) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": High Charge Current", 11103, 1));
                            else if((byte)((ReceivedMessage.Data[0] & 0x30) >> 4) == 0)
                                this.HomeScreenAlarmList.RemoveElement(11103);
                        }

                        // High voltage: bits 2 and 3 of byte 0, alarm value 11101.
                        if(this.UsedDevice.SOLRODOR_BB1HighVoltage != (byte)((ReceivedMessage.Data[0] & 0x0C) >> 2))
                        {
                            if((byte)((ReceivedMessage.Data[0] & 0x0C) >> 2) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": High Battery Voltage", 11101, 1));
                            else if((byte)((ReceivedMessage.Data[0] & 0x0C) >> 2) == 0)
                                this.HomeScreenAlarmList.RemoveElement(11101);
                        }

                        // Low voltage: bits 0 and 1 of byte 0, alarm value 11100.
                        if(this.UsedDevice.SOLRODOR_BB1LowVoltage != (byte)(ReceivedMessage.Data[0] & 0x03))
                        {
                            if((byte)(ReceivedMessage.Data[0] & 0x03) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": Low Battery Voltage", 11100, 1));
                            else if((byte)(ReceivedMessage.Data[0] & 0x03) == 0)
                                this.HomeScreenAlarmList.RemoveElement(11100);
                        }

                        // Stored only after all the comparisons above; storing them first would
                        // make every comparison see no change, and no alarm would ever be added or
                        // removed.
                        this.UsedDevice.SOLRODOR_BB1HighTemperature = (byte)((ReceivedMessage.Data[1] & 0x0C) >> 2);
                        this.UsedDevice.SOLRODOR_BB1LowTemperature = (byte)(ReceivedMessage.Data[1] & 0x03);
                        this.UsedDevice.SOLRODOR_BB1HighDischargeCurrent = (byte)((ReceivedMessage.Data[0] & 0xC0) >> 6);
                        this.UsedDevice.SOLRODOR_BB1HighChargeCurrent = (byte)((ReceivedMessage.Data[0] & 0x30) >> 4);
                        this.UsedDevice.SOLRODOR_BB1HighVoltage = (byte)((ReceivedMessage.Data[0] & 0x0C) >> 2);
                        this.UsedDevice.SOLRODOR_BB1LowVoltage = (byte)(ReceivedMessage.Data[0] & 0x03);

                        // Voltage is raw × 0.01, e.g. 1250 gives 12.50; a raw 0xFFFF leaves the
                        // previous value in place.
                        if (this.UsedDevice.SOLRODOR_BB1Voltage != 0xFFFF)
                                this.UsedDevice.Float_BB1Voltage = (float)(this.UsedDevice.SOLRODOR_BB1Voltage * 0.01);
                        // Current is raw × 0.01 − 80000, so raw 8000000 is 0 and raw 8001050 is
                        // +10.5; a raw 0xFFFFFF leaves the previous value in place.
                        if (this.UsedDevice.SOLRODOR_BB1Current != 0xFFFFFF)
                                this.UsedDevice.Float_BB1Current = (float)(this.UsedDevice.SOLRODOR_BB1Current * 0.01 - 80000);
                        // Temperature is raw × 0.5 − 40, e.g. 130 gives 25; a raw 0xFF or 0xFE
                        // hides the temperature instead of converting it.
                        if (this.UsedDevice.SOLRODOR_BB1Temp != 0xFF && this.UsedDevice.SOLRODOR_BB1Temp != 0xFE)
                        {
                            this.UsedDevice.ShowTempBB1 = true;
                            this.UsedDevice.Float_BB1Temp = (float)(this.UsedDevice.SOLRODOR_BB1Temp * 0.5 - 40);
                        }
                        else
                            this.UsedDevice.ShowTempBB1 = false;
                        break;
                        case 0x1F019: //Battery Bank 1 Status Message
                            // Power and amp-hours are 24-bit little-endian values in bytes 2 to 4
                            // and 5 to 7; power is raw × 0.1 − 800000, so raw 8001000 gives 100.0,
                            // and amp-hours use raw × 0.01 − 80000.
                            this.UsedDevice.SOLRODOR_BB1Power = (uint)(ReceivedMessage.Data[4] << 16 | ReceivedMessage.Data[3] << 8 | ReceivedMessage.Data[2]);
                            this.UsedDevice.SOLRODOR_BB1AmpHour = (uint)(ReceivedMessage.Data[7] << 16 | ReceivedMessage.Data[6] << 8 | ReceivedMessage.Data[5]);
                            this.UsedDevice.Float_BB1Power = (float)(this.UsedDevice.SOLRODOR_BB1Power * 0.1 - 800000);
                            this.UsedDevice.Float_BB1AmpHour = (float)(this.UsedDevice.SOLRODOR_BB1AmpHour * 0.01 - 80000);
                            break;
                        case 0x1F01A: //Battery Bank 1 Status related conditions message
                            // State of charge, state of health and time remaining are
                            // little-endian 16-bit values in bytes 2 to 7; bits 0 and 1 of byte 1
                            // and of byte 0 drive the low-time and low-charge alarms with the same
                            // change rule as the status message.
                            this.UsedDevice.SOLRODOR_BB1StateOfCharge = (ushort)(ReceivedMessage.Data[3] << 8 | ReceivedMessage.Data[2]);
                            this.UsedDevice.SOLRODOR_BB1StateOfHealth = (ushort)(ReceivedMessage.Data[5] << 8 | ReceivedMessage.Data[4]);
                            this.UsedDevice.SOLRODOR_BB1TimeRemaining = (ushort)(ReceivedMessage.Data[7] << 8 | ReceivedMessage.Data[6]);

                        // Low time remaining: bits 0 and 1 of byte 1, alarm value 11109.
                        if(this.UsedDevice.SOLRODOR_BB1LowTimeRemaining != (byte)(ReceivedMessage.Data[1] & 0x03))
                        {
                            if((byte)(ReceivedMessage.Data[1] & 0x03) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": Low Time Remaining", 11109, 1));
                            else if((byte)(ReceivedMessage.Data[1] & 0x03) == 0)
                                this.HomeScreenAlarmList.RemoveElement(11109);
                        }

                        // Low state of charge: bits 0 and 1 of byte 0, alarm value 11110.
                        if(this.UsedDevice.SOLRODOR_BB1LowStateOfCharge != (byte)(ReceivedMessage.Data[0] & 0x03))
                        {
                            if((byte)(ReceivedMessage.Data[0] & 0x03) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": Low State of Charge", 11110, 1));
                            else if((byte)(ReceivedMessage.Data[0] & 0x03) == 0)
                                this.HomeScreenAlarmList.RemoveElement(11110);
                        }

                        // Charging status, low state of health and fully discharged are stored
                        // without any alarm handling.
                        this.UsedDevice.SOLRODOR_BB1ChargingStatus = (byte)((ReceivedMessage.Data[1] & 0x0C) >> 2);
                        this.UsedDevice.SOLRODOR_BB1LowTimeRemaining = (byte)(ReceivedMessage.Data[1] & 0x03);
                        this.UsedDevice.SOLRODOR_BB1LowStateOfHealth = (byte)((ReceivedMessage.Data[0] & 0x30) >> 4);
                        this.UsedDevice.SOLRODOR_BB1FullyDischarged = (byte)((ReceivedMessage.Data[0] & 0x0C) >> 2);
                        this.UsedDevice.SOLRODOR_BB1LowStateOfCharge = (byte)(ReceivedMessage.Data[0] & 0x03);

                        // Percentages are raw × 0.01, e.g. 9550 gives 95.5.
                        this.UsedDevice.Float_BB1StateOfCharge = (float)(this.UsedDevice.SOLRODOR_BB1StateOfCharge * 0.01);
                        this.UsedDevice.Float_BB1StateOfHealth = (float)(this.UsedDevice.SOLRODOR_BB1StateOfHealth * 0.01);
                        // Time remaining is in minutes: 125 gives '2h 5m', 12059 still gives '200h
                        // 59m', and from 12060 minutes (201 hours) the text is '> 200h'.
                        hours = this.UsedDevice.SOLRODOR_BB1TimeRemaining / 60;
                        minutes = this.UsedDevice.SOLRODOR_BB1TimeRemaining % 60;
                        if(hours > 200)
                            this.UsedDevice.String_BB1TimeRemaining = "> 200h";
                        else
                            this.UsedDevice.String_BB1TimeRemaining = hours.ToString() + "h " + minutes.ToString() + "m";
                        break;
                        case 0x1F01E: //Battery Bank 1 Charge Source
                            // Byte 3 holds four 2-bit flags; the first of them, from the 100 flag
                            // down to the 0–49 flag, that equals 1 or 2 sets the source value to
                            // 80, 60, 40 or 20, otherwise 0. Example: byte 3 = 0x10 sets the 80–99
                            // flag to 1 and gives 60.
                            this.UsedDevice.SOLRODOR_BB1ChargeStage = (byte)(ReceivedMessage.Data[2]);
                            this.UsedDevice.SOLRODOR_BB1ChargeStageFlag100 = (byte)((ReceivedMessage.Data[3] & 0xC0) >> 6);
                            this.UsedDevice.SOLRODOR_BB1ChargeStageFlag80_99 = (byte)((ReceivedMessage.Data[3] & 0x30) >> 4);
                            this.UsedDevice.SOLRODOR_BB1ChargeStageFlag50_79 = (byte)((ReceivedMessage.Data[3] & 0x0C) >> 2);
                            this.UsedDevice.SOLRODOR_BB1ChargeStageFlag0_49 = (byte)(ReceivedMessage.Data[3] & 0x03);

                            if (this.UsedDevice.SOLRODOR_BB1ChargeStageFlag100 == 1 || this.UsedDevice.SOLRODOR_BB1ChargeStageFlag100 == 2)
                                this.UsedDevice.Float_Bank1Source = 80;
                            else if (this.UsedDevice.SOLRODOR_BB1ChargeStageFlag80_99 == 1 || this.UsedDevice.SOLRODOR_BB1ChargeStageFlag80_99 == 2)
                                this.UsedDevice.Float_Bank1Source = 60;
                            else if (this.UsedDevice.SOLRODOR_BB1ChargeStageFlag50_79 == 1 || this.UsedDevice.SOLRODOR_BB1ChargeStageFlag50_79 == 2)
                                this.UsedDevice.Float_Bank1Source = 40;
                            else if (this.UsedDevice.SOLRODOR_BB1ChargeStageFlag0_49 == 1 || this.UsedDevice.SOLRODOR_BB1ChargeStageFlag0_49 == 2)
                                this.UsedDevice.Float_Bank1Source = 20;
                            else
                                this.UsedDevice.Float_Bank1Source = 0;
                            break;
                        case 0x1F020: //Battery bank 1 service message
                            // Bank 1 service data: type and capacity little-endian in bytes 2 to
                            // 5, the name byte in byte 7, which state 4 checks for 255 before
                            // announcing bank 1 alarms, and the enable flag in bits 0 and 1 of
                            // byte 0.
                            this.UsedDevice.SOLRODOR_BB1Type = (ushort)(ReceivedMessage.Data[3] << 8 | ReceivedMessage.Data[2]);
                            this.UsedDevice.SOLRODOR_BB1Capacity = (ushort)(ReceivedMessage.Data[5] << 8 | ReceivedMessage.Data[4]);
                            this.UsedDevice.SOLRODOR_BB1Name = ReceivedMessage.Data[7];
                            this.UsedDevice.SOLRODOR_BB1Enabled = (byte)(ReceivedMessage.Data[0] & 0x03);
                            break;
                        case 0x1F022: //Battery Bank 2 Status Message
                            // Bank 2 status uses the same byte layout and change rule as bank 1,
                            // with alarm values 12100 to 12105.
                            this.UsedDevice.SOLRODOR_BB2Voltage = (ushort)((ReceivedMessage.Data[3] << 8) | ReceivedMessage.Data[2]);
                            this.UsedDevice.SOLRODOR_BB2Current = (UInt32)(ReceivedMessage.Data[6] << 16 | ReceivedMessage.Data[5] << 8 | ReceivedMessage.Data[4]);
                            this.UsedDevice.SOLRODOR_BB2Temp = (byte)ReceivedMessage.Data[7];

                        if(this.UsedDevice.SOLRODOR_BB2HighTemperature != (byte)((ReceivedMessage.Data[1] & 0x0C) >> 2))
                        {
                            if((byte)((ReceivedMessage.Data[1] & 0x0C) >> 2) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": High Battery Temperature", 12105, 2));
                            else if((byte)((ReceivedMessage.Data[1] & 0x0C) >> 2) == 0)
                                this.HomeScreenAlarmList.RemoveElement(12105);
                        }

                        if(this.UsedDevice.SOLRODOR_BB2LowTemperature != (byte)(ReceivedMessage.Data[1] & 0x03))
                        {
                            if((byte)(ReceivedMessage.Data[1] & 0x03) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": Low Battery Temperature", 12104, 2));
                            else if((byte)(ReceivedMessage.Data[1] & 0x03) == 0)
                                this.HomeScreenAlarmList.RemoveElement(12104);
                        }

                        if(this.UsedDevice.SOLRODOR_BB2HighDischargeCurrent != (byte)((ReceivedMessage.Data[0] & 0xC0) >> 6))
                        {
                            if((byte)((ReceivedMessage.Data[0] & 0xC0) >> 6) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": High Discharge Current", 12102, 2));
                            else if((byte)((ReceivedMessage.Data[0] & 0xC0) >> 6) == 0)
                                this.HomeScreenAlarmList.RemoveElement(12102);
                        }

                        if(this.UsedDevice.SOLRODOR_BB2HighChargeCurrent != (byte)((ReceivedMessage.Data[0] & 0x30) >> 4))
                        {
                            if((byte)((ReceivedMessage.Data[0] & 0x30) >> 4) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": High Charge Current", 12103, 2));
                            else if((byte)((ReceivedMessage.Data[0] & 0x30) >> 4) == 0)
                                this.HomeScreenAlarmList.RemoveElement(12103);
                        }

                        if(this.UsedDevice.SOLRODOR_BB2HighVoltage != (byte)((ReceivedMessage.Data[0] & 0x0C) >> 2))
                        {
                            if((byte)((ReceivedMessage.Data[0] & 0x0C) >> 2) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": High Battery Voltage", 12101, 2));
                            else if((byte)((ReceivedMessage.Data[0] & 0x0C) >> 2) == 0)
                                this.HomeScreenAlarmList.RemoveElement(12101);
                        }

                        if(this.UsedDevice.SOLRODOR_BB2LowVoltage != (byte)(ReceivedMessage.Data[0] & 0x03))
                        {
                            if((byte)(ReceivedMessage.Data[0] & 0x03) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": Low Battery Voltage", 12100, 2));
                            else if((byte)(ReceivedMessage.Data[0] & 0x03) == 0)
                                this.HomeScreenAlarmList.RemoveElement(12100);
                        }

                        this.UsedDevice.SOLRODOR_BB2HighTemperature = (byte)((ReceivedMessage.Data[1] & 0x0C) >> 2);
                        this.UsedDevice.SOLRODOR_BB2LowTemperature = (byte)(ReceivedMessage.Data[1] & 0x03);
                        this.UsedDevice.SOLRODOR_BB2HighDischargeCurrent = (byte)((ReceivedMessage.Data[0] & 0xC0) >> 6);
                        this.UsedDevice.SOLRODOR_BB2HighChargeCurrent = (byte)((ReceivedMessage.Data[0] & 0x30) >> 4);
                        this.UsedDevice.SOLRODOR_BB2HighVoltage = (byte)((ReceivedMessage.Data[0] & 0x0C) >> 2);
                        this.UsedDevice.SOLRODOR_BB2LowVoltage = (byte)(ReceivedMessage.Data[0] & 0x03);

                        this.UsedDevice.Float_BB2Voltage = (float)(this.UsedDevice.SOLRODOR_BB2Voltage * 0.01);
                        this.UsedDevice.Float_BB2Current = (float)(this.UsedDevice.SOLRODOR_BB2Current * 0.01- 80000);
                        if (this.UsedDevice.SOLRODOR_BB2Temp != 0xFF && this.UsedDevice.SOLRODOR_BB2Temp != 0xFE)
                        {
                            this.UsedDevice.ShowTempBB2 = true;
                            this.UsedDevice.Float_BB2Temp = (float)(this.UsedDevice.SOLRODOR_BB2Temp * 0.5 - 40);
                        }
                        else
                            this.UsedDevice.ShowTempBB2 = false;
                        break;
                        case 0x1F023: //Battery Bank 2 Status Message
                            // Same layout and scaling as the bank 1 message 0x1F019.
                            this.UsedDevice.SOLRODOR_BB2Power = (uint)(ReceivedMessage.Data[4] << 16 | ReceivedMessage.Data[3] << 8 | ReceivedMessage.Data[2]);
                            this.UsedDevice.SOLRODOR_BB2AmpHour = (uint)(ReceivedMessage.Data[7] << 16 | ReceivedMessage.Data[6] << 8 | ReceivedMessage.Data[5]);
                            this.UsedDevice.Float_BB2Power = (float)(this.UsedDevice.SOLRODOR_BB2Power * 0.1 - 800000);
                            this.UsedDevice.Float_BB2AmpHour = (float)(this.UsedDevice.SOLRODOR_BB2AmpHour * 0.01 - 80000);
                            break;
                        case 0x1F024: //Battery Bank 2 Status related conditions message
                            // Same layout as 0x1F01A, with alarm values 12109 and 12110.
                            this.UsedDevice.SOLRODOR_BB2StateOfCharge = (ushort)(ReceivedMessage.Data[3] << 8 | ReceivedMessage.Data[2]);
                            this.UsedDevice.SOLRODOR_BB2StateOfHealth = (ushort)(ReceivedMessage.Data[5] << 8 | ReceivedMessage.Data[4]);
                            this.UsedDevice.SOLRODOR_BB2TimeRemaining = (ushort)(ReceivedMessage.Data[7] << 8 | ReceivedMessage.Data[6]);

                        if(this.UsedDevice.SOLRODOR_BB2LowTimeRemaining != (byte)(ReceivedMessage.Data[1] & 0x03))
                        {
                            if((byte)(ReceivedMessage.Data[1] & 0x03) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": Low Time Remaining", 12109, 2));
                            else if((byte)(ReceivedMessage.Data[1] & 0x03) == 0)
                                this.HomeScreenAlarmList.RemoveElement(12109);
                        }

                        if(this.UsedDevice.SOLRODOR_BB2LowStateOfCharge != (byte)(ReceivedMessage.Data[0] & 0x03))
                        {
                            if((byte)(ReceivedMessage.Data[0] & 0x03) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": Low State of Charge", 12110, 2));
                            else if((byte)(ReceivedMessage.Data[0] & 0x03) == 0)
                                this.HomeScreenAlarmList.RemoveElement(12110);
                        }

                        this.UsedDevice.SOLRODOR_BB2ChargingStatus = (byte)((ReceivedMessage.Data[1] & 0x0C) >> 2);
                        this.UsedDevice.SOLRODOR_BB2LowTimeRemaining = (byte)(ReceivedMessage.Data[1] & 0x03);
                        this.UsedDevice.SOLRODOR_BB2LowStateOfHealth = (byte)((ReceivedMessage.Data[0] & 0x30) >> 4);
                        this.UsedDevice.SOLRODOR_BB2FullyDischarged = (byte)((ReceivedMessage.Data[0] & 0x0C) >> 2);
                        this.UsedDevice.SOLRODOR_BB2LowStateOfCharge = (byte)(ReceivedMessage.Data[0] & 0x03);

                        this.UsedDevice.Float_BB2StateOfCharge = (float)(this.UsedDevice.SOLRODOR_BB2StateOfCharge * 0.01);
                        this.UsedDevice.Float_BB2StateOfHealth = (float)(this.UsedDevice.SOLRODOR_BB2StateOfHealth * 0.01);
                        hours = this.UsedDevice.SOLRODOR_BB2TimeRemaining / 60;
                        minutes = this.UsedDevice.SOLRODOR_BB2TimeRemaining % 60;
                        if(hours > 200)
                            this.UsedDevice.String_BB2TimeRemaining = "> 200h";
                        else
                            this.UsedDevice.String_BB2TimeRemaining = hours.ToString() + "h " + minutes.ToString() + "m";
                        break;
                        case 0x1F028: //Battery Bank 2 Charge Source
                            // Same flag priority as bank 1: the first flag equal to 1 or 2 picks
                            // the source value.
                            this.UsedDevice.SOLRODOR_BB2ChargeStage = (byte)(ReceivedMessage.Data[2]);
                            this.UsedDevice.SOLRODOR_BB2ChargeStageFlag100 = (byte)((ReceivedMessage.Data[3] & 0xC0) >> 6);
                            this.UsedDevice.SOLRODOR_BB2ChargeStageFlag80_99 = (byte)((ReceivedMessage.Data[3] & 0x30) >> 4);
                            this.UsedDevice.SOLRODOR_BB2ChargeStageFlag50_79 = (byte)((ReceivedMessage.Data[3] & 0x0C) >> 2);
                            this.UsedDevice.SOLRODOR_BB2ChargeStageFlag0_49 = (byte)(ReceivedMessage.Data[3] & 0x03);

                            if (this.UsedDevice.SOLRODOR_BB2ChargeStageFlag100 == 1 || this.UsedDevice.SOLRODOR_BB2ChargeStageFlag100 == 2)
                                this.UsedDevice.Float_Bank2Source = 80;
                            else if (this.UsedDevice.SOLRODOR_BB2ChargeStageFlag80_99 == 1 || this.UsedDevice.SOLRODOR_BB2ChargeStageFlag80_99 == 2)
                                this.UsedDevice.Float_Bank2Source = 60;
                            else if (this.UsedDevice.SOLRODOR_BB2ChargeStageFlag50_79 == 1 || this.UsedDevice.SOLRODOR_BB2ChargeStageFlag50_79 == 2)
                                this.UsedDevice.Float_Bank2Source = 40;
                            else if (this.UsedDevice.SOLRODOR_BB2ChargeStageFlag0_49 == 1 || this.UsedDevice.SOLRODOR_BB2ChargeStageFlag0_49 == 2)
                                this.UsedDevice.Float_Bank2Source = 20;
                            else
                                this.UsedDevice.Float_Bank2Source = 0;
                            break;
                        case 0x1F02A: //Battery bank 2 service message
                            // Besides the service fields, the enable flag decides whether bank 2
                            // is shown; the multiple-banks flag is set when bank 2 or bank 3 is
                            // enabled and only cleared when neither is.
                            this.UsedDevice.SOLRODOR_BB2Type = (ushort)(ReceivedMessage.Data[3] << 8 | ReceivedMessage.Data[2]);
                            this.UsedDevice.SOLRODOR_BB2Capacity = (ushort)(ReceivedMessage.Data[5] << 8 | ReceivedMessage.Data[4]);
                            this.UsedDevice.SOLRODOR_BB2Name = ReceivedMessage.Data[7];
                            this.UsedDevice.SOLRODOR_BB2Enabled = (byte)(ReceivedMessage.Data[0] & 0x03);
                            if (this.UsedDevice.SOLRODOR_BB2Enabled == 1)
                            {
                                this.UsedDevice.ShowBank2 = true;
                                this.UsedDevice.Bool_MultipleBanksEnabled = true;
                            }
                            else
                            {
                                this.UsedDevice.ShowBank2 = false;
                                if (this.UsedDevice.SOLRODOR_BB3Enabled != 1)
                                    this.UsedDevice.Bool_MultipleBanksEnabled = false;
                            }
                            break;

                        case 0x1F02C: //Battery Bank 3 Status Message
                            // Bank 3 status, same layout and change rule as bank 1, with alarm
                            // values 13100 to 13105.
                            this.UsedDevice.SOLRODOR_BB3Voltage = (ushort)((ReceivedMessage.Data[3] << 8) | ReceivedMessage.Data[2]);
                            this.UsedDevice.SOLRODOR_BB3Current = (UInt32)(ReceivedMessage.Data[6] << 16 | ReceivedMessage.Data[5] << 8 | ReceivedMessage.Data[4]);
                            this.UsedDevice.SOLRODOR_BB3Temp = (byte)ReceivedMessage.Data[7];

                        if(this.UsedDevice.SOLRODOR_BB3HighTemperature != (byte)((ReceivedMessage.Data[1] & 0x0C) >> 2))
                        {
                            if((byte)((ReceivedMessage.Data[1] & 0x0C) >> 2) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": High Battery Temperature", 13105, 3));
                            else if((byte)((ReceivedMessage.Data[1] & 0x0C) >> 2) == 0)
                                this.HomeScreenAlarmList.RemoveElement(13105);
                        }

                        if(this.UsedDevice.SOLRODOR_BB3LowTemperature != (byte)(ReceivedMessage.Data[1] & 0x03))
                        {
                            if((byte)(ReceivedMessage.Data[1] & 0x03) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": Low Battery Temperature", 13104, 3));
                            else if((byte)(ReceivedMessage.Data[1] & 0x03) == 0)
                                this.HomeScreenAlarmList.RemoveElement(13104);
                        }

                        if(this.UsedDevice.SOLRODOR_BB3HighDischargeCurrent != (byte)((ReceivedMessage.Data[0] & 0xC0) >> 6))
                        {
                            if((byte)((ReceivedMessage.Data[0] & 0xC0) >> 6) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": High Discharge Current", 13102, 3));
                            else if((byte)((ReceivedMessage.Data[0] & 0xC0) >> 6) == 0)
                                this.HomeScreenAlarmList.RemoveElement(13102);
                        }

                        if(this.UsedDevice.SOLRODOR_BB3HighChargeCurrent != (byte)((ReceivedMessage.Data[0] & 0x30) >> 4))
                        {
                            if((byte)((ReceivedMessage.Data[0] & 0x30) >> 4) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": High Charge Current", 13103, 3));
                            else if((byte)((ReceivedMessage.Data[0] & 0x30) >> 4) == 0)
                                this.HomeScreenAlarmList.RemoveElement(13103);
                        }

                        if(this.UsedDevice.SOLRODOR_BB3HighVoltage != (byte)((ReceivedMessage.Data[0] & 0x0C) >> 2))
                        {
                            if((byte)((ReceivedMessage.Data[0] & 0x0C) >> 2) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": High Battery Voltage", 13101, 3));
                            else if((byte)((ReceivedMessage.Data[0] & 0x0C) >> 2) == 0)
                                this.HomeScreenAlarmList.RemoveElement(13101);
                        }

                        if(this.UsedDevice.SOLRODOR_BB3LowVoltage != (byte)(ReceivedMessage.Data[0] & 0x03))
                        {
                            if((byte)(ReceivedMessage.Data[0] & 0x03) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": Low Battery Voltage", 13100, 3));
                            else if((byte)(ReceivedMessage.Data[0] & 0x03) == 0)
                                this.HomeScreenAlarmList.RemoveElement(13100);
                        }

                        this.UsedDevice.SOLRODOR_BB3HighTemperature = (byte)((ReceivedMessage.Data[1] & 0x0C) >> 2);
                        this.UsedDevice.SOLRODOR_BB3LowTemperature = (byte)(ReceivedMessage.Data[1] & 0x03);
                        this.UsedDevice.SOLRODOR_BB3HighDischargeCurrent = (byte)((ReceivedMessage.Data[0] & 0xC0) >> 6);
                        this.UsedDevice.SOLRODOR_BB3HighChargeCurrent = (byte)((ReceivedMessage.Data[0] & 0x30) >> 4);
                        this.UsedDevice.SOLRODOR_BB3HighVoltage = (byte)((ReceivedMessage.Data[0] & 0x0C) >> 2);
                        this.UsedDevice.SOLRODOR_BB3LowVoltage = (byte)(ReceivedMessage.Data[0] & 0x03);

                        this.UsedDevice.Float_BB3Voltage = (float)(this.UsedDevice.SOLRODOR_BB3Voltage * 0.01);
                        this.UsedDevice.Float_BB3Current = (float)(this.UsedDevice.SOLRODOR_BB3Current * 0.01 - 80000);
                        this.UsedDevice.Float_BB3Temp = (float)(this.UsedDevice.SOLRODOR_BB3Temp * 0.5 - 40);
                        if (this.UsedDevice.SOLRODOR_BB3Temp != 0xFF && this.UsedDevice.SOLRODOR_BB3Temp != 0xFE)
                        {
                            this.UsedDevice.ShowTempBB3 = true;
                            this.UsedDevice.Float_BB3Temp = (float)(this.UsedDevice.SOLRODOR_BB3Temp * 0.5 - 40);
                        }
                        else
                            this.UsedDevice.ShowTempBB3 = false;
                        break;
                        case 0x1F02D: //Battery Bank 3 Status Message
                            // Same layout and scaling as 0x1F019, for bank 3.
                            this.UsedDevice.SOLRODOR_BB3Power = (uint)(ReceivedMessage.Data[4] << 16 | ReceivedMessage.Data[3] << 8 | ReceivedMessage.Data[2]);
                            this.UsedDevice.SOLRODOR_BB3AmpHour = (uint)(ReceivedMessage.Data[7] << 16 | ReceivedMessage.Data[6] << 8 | ReceivedMessage.Data[5]);
                            this.UsedDevice.Float_BB3Power = (float)(this.UsedDevice.SOLRODOR_BB3Power * 0.1 - 800000);
                            this.UsedDevice.Float_BB3AmpHour = (float)(this.UsedDevice.SOLRODOR_BB3AmpHour * 0.01 - 80000);
                            break;
                        case 0x1F02E: //Battery Bank 3 Status related conditions message
                            // Same layout as 0x1F01A for bank 3, with alarm values 13109 and
                            // 13110.
                            this.UsedDevice.SOLRODOR_BB3StateOfCharge = (ushort)(ReceivedMessage.Data[3] << 8 | ReceivedMessage.Data[2]);
                            this.UsedDevice.SOLRODOR_BB3StateOfHealth = (ushort)(ReceivedMessage.Data[5] << 8 | ReceivedMessage.Data[4]);
                            this.UsedDevice.SOLRODOR_BB3TimeRemaining = (ushort)(ReceivedMessage.Data[7] << 8 | ReceivedMessage.Data[6]);

                        if(this.UsedDevice.SOLRODOR_BB3LowTimeRemaining != (byte)(ReceivedMessage.Data[1] & 0x03))
                        {
                            if((byte)(ReceivedMessage.Data[1] & 0x03) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": Low Time Remaining", 13109, 3));
                            else if((byte)(ReceivedMessage.Data[1] & 0x03) == 0)
                                this.HomeScreenAlarmList.RemoveElement(13109);
                        }

                        if(this.UsedDevice.SOLRODOR_BB3LowStateOfCharge != (byte)(ReceivedMessage.Data[0] & 0x03))
                        {
                            if((byte)(ReceivedMessage.Data[0] & 0x03) == 1)
                                this.HomeScreenAlarmList.AddElement(new SOLRODORAlarm(": Low State of Charge", 13110, 3));
                            else if((byte)(ReceivedMessage.Data[0] & 0x03) == 0)
                                this.HomeScreenAlarmList.RemoveElement(13110);
                        }

                        this.UsedDevice.SOLRODOR_BB3ChargingStatus = (byte)((ReceivedMessage.Data[1] & 0x0C) >> 2);
                        this.UsedDevice.SOLRODOR_BB3LowTimeRemaining = (byte)(ReceivedMessage.Data[1] & 0x03);
                        this.UsedDevice.SOLRODOR_BB3LowStateOfHealth = (byte)((ReceivedMessage.Data[0] & 0x30) >> 4);
                        this.UsedDevice.SOLRODOR_BB3FullyDischarged = (byte)((ReceivedMessage.Data[0] & 0x0C) >> 2);
                        this.UsedDevice.SOLRODOR_BB3LowStateOfCharge = (byte)(ReceivedMessage.Data[0] & 0x03);

                        this.UsedDevice.Float_BB3StateOfCharge = (float)(this.UsedDevice.SOLRODOR_BB3StateOfCharge * 0.01);
                        this.UsedDevice.Float_BB3StateOfHealth = (float)(this.UsedDevice.SOLRODOR_BB3StateOfHealth * 0.01);
                        hours = this.UsedDevice.SOLRODOR_BB3TimeRemaining / 60;
                        minutes = this.UsedDevice.SOLRODOR_BB3TimeRemaining % 60;
                        if(hours > 200)
                            this.UsedDevice.String_BB3TimeRemaining = "> 200h";
                        else
                            this.UsedDevice.String_BB3TimeRemaining = hours.ToString() + "h " + minutes.ToString() + "m";
                        break;
                        case 0x1F032: //Battery Bank 3 Charge Source
                            // Same charge-source rule as banks 1 and 2.
                            this.UsedDevice.SOLRODOR_BB3ChargeStage = (byte)(ReceivedMessage.Data[2]);
                            this.UsedDevice.SOLRODOR_BB3ChargeStageFlag100 = (byte)((ReceivedMessage.Data[3] & 0xC0) >> 6);
                            this.UsedDevice.SOLRODOR_BB3ChargeStageFlag80_99 = (byte)((ReceivedMessage.Data[3] & 0x30) >> 4);
                            this.UsedDevice.SOLRODOR_BB3ChargeStageFlag50_79 = (byte)((ReceivedMessage.Data[3] & 0x0C) >> 2);
                            this.UsedDevice.SOLRODOR_BB3ChargeStageFlag0_49 = (byte)(ReceivedMessage.Data[3] & 0x03);

                            if (this.UsedDevice.SOLRODOR_BB3ChargeStageFlag100 == 1 || this.UsedDevice.SOLRODOR_BB3ChargeStageFlag100 == 2)
                                this.UsedDevice.Float_Bank3Source = 80;
                            else if (this.UsedDevice.SOLRODOR_BB3ChargeStageFlag80_99 == 1 || this.UsedDevice.SOLRODOR_BB3ChargeStageFlag80_99 == 2)
                                this.UsedDevice.Float_Bank3Source = 60;
                            else if (this.UsedDevice.SOLRODOR_BB3ChargeStageFlag50_79 == 1 || this.UsedDevice.SOLRODOR_BB3ChargeStageFlag50_79 == 2)
                                this.UsedDevice.Float_Bank3Source = 40;
                            else if (this.UsedDevice.SOLRODOR_BB3ChargeStageFlag0_49 == 1 || this.UsedDevice.SOLRODOR_BB3ChargeStageFlag0_49 == 2)
                                this.UsedDevice.Float_Bank3Source = 20;
                            else
                                this.UsedDevice.Float_Bank3Source = 0;
                            break;
                        case 0x1F034: //Battery bank 3 service message
                            // Mirrors the bank 2 service handler: bank 3's enable flag shows the
                            // bank and updates the multiple-banks flag together with bank 2's
                            // flag.
                            this.UsedDevice.SOLRODOR_BB3Type = (ushort)(ReceivedMessage.Data[3] << 8 | ReceivedMessage.Data[2]);
                            this.UsedDevice.SOLRODOR_BB3Capacity = (ushort)(ReceivedMessage.Data[5] << 8 | ReceivedMessage.Data[4]);
                            this.UsedDevice.SOLRODOR_BB3Name = ReceivedMessage.Data[7];
                            this.UsedDevice.SOLRODOR_BB3Enabled = (byte)(ReceivedMessage.Data[0] & 0x03);
                            if (this.UsedDevice.SOLRODOR_BB3Enabled == 1)
                            {
                                this.UsedDevice.ShowBank3 = true;
                                this.UsedDevice.Bool_MultipleBanksEnabled = true;
                            }
                            else
                            {
                                this.UsedDevice.ShowBank3 = false;
                                if (this.UsedDevice.SOLRODOR_BB2Enabled != 1)
                                    this.UsedDevice.Bool_MultipleBanksEnabled = false;
                            }
                            break;
                        case 0x1F07C: //DC input 1 status message
                            // DC input 1: voltage and current scaled like a bank (× 0.01, and ×
                            // 0.01 − 80000) plus two 2-bit voltage flags in byte 0; the highest
                            // byte read is 6, hence the minimum length of 7, and no alarms are
                            // raised for it.
                            this.UsedDevice.SOLRODOR_DCI1Voltage = (ushort)((ReceivedMessage.Data[3] << 8) | ReceivedMessage.Data[2]);
                            this.UsedDevice.SOLRODOR_DCI1Current = (uint)(ReceivedMessage.Data[6] << 16 | ReceivedMessage.Data[5] << 8 | ReceivedMessage.Data[4]);
                            this.UsedDevice.SOLRODOR_DCI1HighVoltage = (byte)((ReceivedMessage.Data[0] & 0x0C) >> 2);
                            this.UsedDevice.SOLRODOR_DCI1LowVoltage = (byte)(ReceivedMessage.Data[0] & 0x03);

                            this.UsedDevice.Float_DCI1Voltage = (float)(this.UsedDevice.SOLRODOR_DCI1Voltage * 0.01);
                            this.UsedDevice.Float_DCI1Current = (float)(this.UsedDevice.SOLRODOR_DCI1Current * 0.01 - 80000);
                            break;
                        case 0x1F080: // DC input 1 service message
                            // Name byte in byte 7 and enable flag in bits 0 and 1 of byte 1.
                            this.UsedDevice.SOLRODOR_DCI1Name = ReceivedMessage.Data[7];
                            this.UsedDevice.SOLRODOR_DCI1Enabled = (byte)(ReceivedMessage.Data[1] & 0x03);
                            break;
                        case 0x1FFE2: //suite read data message2
                            // Dump block in the older format, origin 1: handled like 0xD600 and
                            // mapped onto the same low mask bits.
                            ushort offset2 = (ushort)((ReceivedMessage.Data[1] << 8) | ReceivedMessage.Data[0]);
                            this.UpdateReceivedMask(offset2, 1);
                            ReceivedMessage.Data.RemoveRange(0, 4);
                            this.UsedDevice.RawDataDump.AddRange(ReceivedMessage.Data);
                            this.UsedDevice.TimeOutCounter = 4;
                            break;
                        case 0x1FFE6: //suite read data message3
                            // Origin 2: blocks set mask bits from 0x100 up, which is what the
                            // history dump request waits for.
                            ushort offset3 = (ushort)((ReceivedMessage.Data[1] << 8) | ReceivedMessage.Data[0]);
                            this.UpdateReceivedMask(offset3, 2);
                            ReceivedMessage.Data.RemoveRange(0, 4);
                            this.UsedDevice.RawDataDump.AddRange(ReceivedMessage.Data);
                            this.UsedDevice.TimeOutCounter = 4;
                            break;
                        case 0x1FFEA: //suite read data message4
                            // Origin 3: blocks set mask bits from 0x10000 up, as the status dump
                            // request expects.
                            ushort offset4 = (ushort)((ReceivedMessage.Data[1] << 8) | ReceivedMessage.Data[0]);
                            this.UpdateReceivedMask(offset4, 3);
                            ReceivedMessage.Data.RemoveRange(0, 4);
                            this.UsedDevice.RawDataDump.AddRange(ReceivedMessage.Data);
                            this.UsedDevice.TimeOutCounter = 4;
                            break;
                        case 0x1FFFC: //resynch message
                            // Only raises the flag; idle state 4 decides whether to act on it.
                            this.Resync = 1;
                            break;
                        default:
                            break;
                    }
                    // Recorded after decoding, so only messages that passed the length check
                    // appear in the list.
                    if(!this.ReceivedPGNs.Contains(ReceivedMessage.PGN))
                    {
                        this.ReceivedPGNs.Add(ReceivedMessage.PGN);
                    }
                }
        }

        /// <summary>
        /// Reads bytes from ReceivedBuffer until a 0x99 end byte or an empty buffer and returns the
        /// frame built from them. 0xAA starts a frame, 0xA9 escapes the next byte, and the bytes
        /// after 0xAA are source, destination, PGN low and high, data length, the data and one
        /// checksum byte. A frame that fails a check, or a buffer that runs out before 0x99, yields
        /// a reset message with PGN 0. Callers must hold the ReceivedBuffer lock.
        /// </summary>
        QuickLink_ci_msg quicklinkCIReadMessage()
        {
            byte dat;
            byte done = 0;
            int error = 0;
            QuickLink_ci_msg ReceivedMessage = new QuickLink_ci_msg();

            while (done != 1)
            {
                if (this.ReceivedBuffer.Count != 0)
                {
                    // Bytes are always taken from the front; anything read before a 0xAA falls
                    // into case 0 below and is ignored.
                    dat = ReceivedBuffer.First();
                    ReceivedBuffer.RemoveAt(0);

                    // 0xA9 itself is neither counted nor summed; only the byte after it is, once
                    // unescaped.
                    if (dat == 0xA9) // if byte is Special Escape type Strart of Framing : ESC C_SOF
                        ReceivedMessage.Escape = 1;
                    else if (dat == 0x99) // if byte is Type End of Framing : C_EOF
                    {
                        // After 0xAA, ByteCnt is 1 plus one for every byte read, so a complete
                        // frame has the start plus 5 header bytes, DataSize data bytes and 1
                        // checksum byte. Example: DataSize 3 needs ByteCnt 10, and 10 − 6 − 1 = 3.
                        if(ReceivedMessage.DataSize != (ReceivedMessage.ByteCnt-6-1))
                        {
                            error = 1;
                            Console.WriteLine("data size didnt match bytecnt lenght : 0x" + ReceivedMessage.DataSize.ToString("X2") + " vs 0x" + (ReceivedMessage.ByteCnt - 6 - 1).ToString("X2"));
                        }

                        // SendQuickLinkData picks its checksum byte so that the byte sum from
                        // source address through checksum is 0 modulo 256; any other total here
                        // rejects the frame.
                        if (ReceivedMessage.Checksum != 0)
                        {
                            error = 1;
                            Console.WriteLine("Checksum was incorrect");
                        }

                        // A null Data list throws inside the try and is reported as error 2 rather
                        // than ending the read.
                        try
                        {
                            if (ReceivedMessage.DataSize != ReceivedMessage.Data.Count)
                            {
                                error = 1;
                                Console.WriteLine("datasize doesnt match amount of bytes in data buffer");
                            }
                        }
                        catch (Exception)
                        {
                            Console.WriteLine("Error in databuffer (something referenced null)");
                            error = 2;
                        }

                        // Either error discards the frame by resetting it; it is still returned,
                        // now with PGN 0, so MainDecoderCode does not queue it.
                        if (error == 1)
                        {
                            Console.Write("Error in message length: " + ReceivedMessage.Data.Count + " expected: " + ReceivedMessage.DataSize + " data: ");
                            for (int c = 0; c < ReceivedMessage.Data.Count; ++c)
                                Console.Write("0x" + ReceivedMessage.Data[c].ToString("X2") + " ");
                            Console.WriteLine("");
                            done = 1;
                            quicklinkCIResetMessage(ReceivedMessage);
                        }
                        else if (error == 2)
                        {
                            Console.Write("Error in message length: null expected: " + ReceivedMessage.DataSize + " data: ");
                            done = 1;
                            quicklinkCIResetMessage(ReceivedMessage);
                        }
                        else
                        {
                            done = 1;
                        }
                    }
                    else if (dat == 0xAA)
                    {
                        // Start of frame: any partial frame is dropped, and ByteCnt 1 makes the
                        // next byte the source address.
                        quicklinkCIResetMessage(ReceivedMessage);
                        ReceivedMessage.ByteCnt = 1;
                    }
                    else
                    {
                        // An escape applies to exactly one following byte, XORed with 0x20: A9 89
                        // gives 0xA9, A9 8A gives 0xAA and A9 B9 gives 0x99, matching what
                        // SendQuickLinkData emits.
                        if (ReceivedMessage.Escape == 1)
                        {
                            dat ^= 0x20;
                            ReceivedMessage.Escape = 0;
                        }

                        // The switch sees the count before the increment. Case 0 only occurs while
                        // no 0xAA has been seen since the last reset, and it puts the count back
                        // to 0, so stray bytes are ignored until a frame starts.
                        switch (ReceivedMessage.ByteCnt++)
                        {
                            case 0: //start of message byte always = 0
                                ReceivedMessage.ByteCnt = 0;
                                break;
                            case 1: //Source Address
                                ReceivedMessage.SourceAddress = (byte)dat;
                                break;
                            case 2: //Destination Address
                                ReceivedMessage.DestinationAddress = (byte)dat;
                                break;
                            case 3: //PGN LSB
                                ReceivedMessage.PGN |= (byte)dat;
                                break;
                            case 4: //PGN MSB
                                ReceivedMessage.PGN |= ((uint)(byte)dat) << 8;
                                // PGNs travel in 16 bits; values from 0xF000 up get bit 16 added,
                                // e.g. bytes 0x18, 0xF0 give 0xF018 and then 0x1F018.
                                // SendQuickLinkData drops that bit again when sending.
                                if(ReceivedMessage.PGN >= 0xF000)
                                    ReceivedMessage.PGN |= 65536;
                                break;
                            case 5: //Data Length
                                ReceivedMessage.DataSize |= (byte)dat;
                                break;
                            default: //Data
                                // ByteCnt has already been incremented here, so for the k-th data
                                // byte it equals 6 + k; the test keeps bytes 1 to DataSize and
                                // leaves out the checksum byte that follows them.
                                if (ReceivedMessage.DataSize >= (ReceivedMessage.ByteCnt - 6))
                                    ReceivedMessage.Data.Add(dat);
                                break;
                        }
                        // The sum covers the unescaped header, data and checksum bytes; bytes read
                        // before a 0xAA are added too but are wiped by the reset that 0xAA
                        // triggers.
                        ReceivedMessage.Checksum += (byte)dat;
                    }
                }
                else
                {
                    // The buffer ran out before 0x99: the bytes read so far are already removed
                    // from ReceivedBuffer, and the message comes back reset with PGN 0.
                    done = 1;
                    quicklinkCIResetMessage(ReceivedMessage);
                }
            }
            return ReceivedMessage;
        }

        /// <summary>
        /// Clears every field of Msg and gives it a new, empty Data list; used at 0xAA, for
        /// rejected frames and when the buffer runs out.
        /// </summary>
        void quicklinkCIResetMessage(QuickLink_ci_msg Msg)
        {
            Msg.Data = new List<byte>();
            Msg.SourceAddress = 0;
            Msg.DestinationAddress = 0;
            Msg.PGN = 0;
            Msg.DataSize = 0;
            Msg.Checksum = 0;
            Msg.ByteCnt = 0;
            Msg.Escape = 0;
        }

        /// <summary>
        /// Smallest Data length each decoded PGN needs, matching the highest index its handler
        /// reads; every other PGN, including the 0x1F000 name reply, gets 0.
        /// </summary>
        private static int MinimumDataLength(uint PGN)
        {
            switch (PGN)
            {
                case 0xD600:
                case 0x1FFE2:
                case 0x1FFE6:
                case 0x1FFEA:
                case 0x1F00E:
                case 0x1F01E:
                case 0x1F028:
                case 0x1F032:
                    return 4;
                case 0x1F012:
                    return 1;
                case 0x1F07C:
                    return 7;
                case 0xE800:
                case 0xEE00:
                case 0x1F002:
                case 0x1F018:
                case 0x1F019:
                case 0x1F01A:
                case 0x1F020:
                case 0x1F022:
                case 0x1F023:
                case 0x1F024:
                case 0x1F02A:
                case 0x1F02C:
                case 0x1F02D:
                case 0x1F02E:
                case 0x1F034:
                case 0x1F080:
                    return 8;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Sets the bit for one received dump block in UsedDevice.ReceivedDataFrameMask. Offset /
        /// 64 is the block number; origins 0 and 1 (0xD600 and 0x1FFE2) start at bit 0, origin 2
        /// (0x1FFE6) at bit 8 and origin 3 (0x1FFEA) at bit 16. Example: offset 0x80 from origin 0
        /// is block 2 and sets 0x4; offset 0 from origin 3 sets 0x10000.
        /// </summary>
        void UpdateReceivedMask(ushort Offset, UInt32 Origin)
        {
            UInt32 Temp = (UInt32)(Offset / 0x40);
            switch (Origin)
            {
                case 0:
                    // The Temp == 0 branches give the same value a shift by zero would.
                    if (Temp == 0)
                        Temp = 0x00000001;
                    else
                        Temp = 1u << (int)Temp;
                    // Adding only when the bit is still clear makes this an OR, so a repeated
                    // block does not carry into the next bit; adding 0x4 twice would instead give
                    // 0x8 and mark block 3.
                    if ((this.UsedDevice.ReceivedDataFrameMask & Temp) != Temp)
                        this.UsedDevice.ReceivedDataFrameMask += Temp;
                    break;
                case 1:
                    if (Temp == 0)
                        Temp = 0x00000001;
                    else
                        Temp = 1u << (int)Temp;
                    if ((this.UsedDevice.ReceivedDataFrameMask & Temp) != Temp)
                        this.UsedDevice.ReceivedDataFrameMask += Temp;
                    break;
                case 2:
                    if (Temp == 0)
                        Temp = 0x00000100;
                    else
                        Temp = (uint)0x00000100 << (int)Temp;
                    if ((this.UsedDevice.ReceivedDataFrameMask & Temp) != Temp)
                        this.UsedDevice.ReceivedDataFrameMask += Temp;
                    break;
                case 3:
                    if (Temp == 0)
                        Temp = 0x00010000;
                    else
                        Temp = (uint)0x00010000 << (int)Temp;
                    if ((this.UsedDevice.ReceivedDataFrameMask & Temp) != Temp)
                        this.UsedDevice.ReceivedDataFrameMask += Temp;
                    break;
                default:
                    break;
            }
        }

        //DataDumps
        void ProcessExpertModularStatusDump()
        {
            // Status dump for device ID 2596, read big-endian. A dump shorter than 24 bytes is
            // ignored and every field keeps its previous value.
            if (this.UsedDevice.RawDataDump.Count < 24)
                return;
            // State of health is the big-endian word in bytes 0 and 1; bytes 2 and 3 are not read,
            // and bytes 4 to 7 are four alarm bytes.
            this.UsedDevice.DataDump_StateOfHealth = (ushort)((this.UsedDevice.RawDataDump[0] << 8) | this.UsedDevice.RawDataDump[1]);
            this.UsedDevice.DataDump_Alarm1 = (byte)(this.UsedDevice.RawDataDump[4]);
            this.UsedDevice.DataDump_Alarm2 = (byte)(this.UsedDevice.RawDataDump[5]);
            this.UsedDevice.DataDump_Alarm3 = (byte)(this.UsedDevice.RawDataDump[6]);
            this.UsedDevice.DataDump_Alarm4 = (byte)(this.UsedDevice.RawDataDump[7]);
            // Four 32-bit big-endian counters follow in bytes 8 to 23, e.g. bytes 00 00 01 2C give
            // 300.
            this.UsedDevice.DataDump_TotalHours = (uint)(this.UsedDevice.RawDataDump[8] << 24) | (uint)(this.UsedDevice.RawDataDump[9] << 16) | (uint)(this.UsedDevice.RawDataDump[10] << 8) | (uint)(this.UsedDevice.RawDataDump[11]);
            this.UsedDevice.DataDump_MaintenanceHours = (uint)(this.UsedDevice.RawDataDump[12] << 24) | (uint)(this.UsedDevice.RawDataDump[13] << 16) | (uint)(this.UsedDevice.RawDataDump[14] << 8) | (uint)(this.UsedDevice.RawDataDump[15]);
            this.UsedDevice.DataDump_HoursSinceCharged = (uint)(this.UsedDevice.RawDataDump[16] << 24) | (uint)(this.UsedDevice.RawDataDump[17] << 16) | (uint)(this.UsedDevice.RawDataDump[18] << 8) | (uint)(this.UsedDevice.RawDataDump[19]);
            this.UsedDevice.DataDump_HoursSinceSynchronized = (uint)(this.UsedDevice.RawDataDump[20] << 24) | (uint)(this.UsedDevice.RawDataDump[21] << 16) | (uint)(this.UsedDevice.RawDataDump[22] << 8) | (uint)(this.UsedDevice.RawDataDump[23]);
            // All dump parsers set this flag only after parsing, so the dump view never shows a
            // half-parsed dump.
            this.UsedDevice.ShowDataDump = 1;
        }

        /// <summary>
        /// History dump for device ID 2596: fourteen big-endian 32-bit counters in bytes 0 to 55,
        /// so at least 56 bytes are required, otherwise nothing changes.
        /// </summary>
        void ProcessExpertModularHistoryDump()
        {
            if (this.UsedDevice.RawDataDump.Count < 56)
                return;
            this.UsedDevice.DataDump_AverageDischargeAh = (uint)(this.UsedDevice.RawDataDump[0] << 24) | (uint)(this.UsedDevice.RawDataDump[1] << 16) | (uint)(this.UsedDevice.RawDataDump[2] << 8) | (uint)(this.UsedDevice.RawDataDump[3]);
            this.UsedDevice.DataDump_AverageDischargePercent = (uint)(this.UsedDevice.RawDataDump[4] << 24) | (uint)(this.UsedDevice.RawDataDump[5] << 16) | (uint)(this.UsedDevice.RawDataDump[6] << 8) | (uint)(this.UsedDevice.RawDataDump[7]);
            this.UsedDevice.DataDump_DeepestDischargeAh = (uint)(this.UsedDevice.RawDataDump[8] << 24) | (uint)(this.UsedDevice.RawDataDump[9] << 16) | (uint)(this.UsedDevice.RawDataDump[10] << 8) | (uint)(this.UsedDevice.RawDataDump[11]);
            this.UsedDevice.DataDump_DeepestDischargePercent = (uint)(this.UsedDevice.RawDataDump[12] << 24) | (uint)(this.UsedDevice.RawDataDump[13] << 16) | (uint)(this.UsedDevice.RawDataDump[14] << 8) | (uint)(this.UsedDevice.RawDataDump[15]);
            this.UsedDevice.DataDump_TotalAmphoursRemoved = (uint)(this.UsedDevice.RawDataDump[16] << 24) | (uint)(this.UsedDevice.RawDataDump[17] << 16) | (uint)(this.UsedDevice.RawDataDump[18] << 8) | (uint)(this.UsedDevice.RawDataDump[19]);
            this.UsedDevice.DataDump_TotalAmphoursCharged = (uint)(this.UsedDevice.RawDataDump[20] << 24) | (uint)(this.UsedDevice.RawDataDump[21] << 16) | (uint)(this.UsedDevice.RawDataDump[22] << 8) | (uint)(this.UsedDevice.RawDataDump[23]);
            this.UsedDevice.DataDump_TotalKilowatthoursRemoved = (uint)(this.UsedDevice.RawDataDump[24] << 24) | (uint)(this.UsedDevice.RawDataDump[25] << 16) | (uint)(this.UsedDevice.RawDataDump[26] << 8) | (uint)(this.UsedDevice.RawDataDump[27]);
            this.UsedDevice.DataDump_TotalKilowatthoursCharged = (uint)(this.UsedDevice.RawDataDump[28] << 24) | (uint)(this.UsedDevice.RawDataDump[29] << 16) | (uint)(this.UsedDevice.RawDataDump[30] << 8) | (uint)(this.UsedDevice.RawDataDump[31]);
            this.UsedDevice.DataDump_CycleCount = (uint)(this.UsedDevice.RawDataDump[32] << 24) | (uint)(this.UsedDevice.RawDataDump[33] << 16) | (uint)(this.UsedDevice.RawDataDump[34] << 8) | (uint)(this.UsedDevice.RawDataDump[35]);
            this.UsedDevice.DataDump_SynchronizationCount = (uint)(this.UsedDevice.RawDataDump[36] << 24) | (uint)(this.UsedDevice.RawDataDump[37] << 16) | (uint)(this.UsedDevice.RawDataDump[38] << 8) | (uint)(this.UsedDevice.RawDataDump[39]);
            this.UsedDevice.DataDump_Alarm1Count = (uint)(this.UsedDevice.RawDataDump[40] << 24) | (uint)(this.UsedDevice.RawDataDump[41] << 16) | (uint)(this.UsedDevice.RawDataDump[42] << 8) | (uint)(this.UsedDevice.RawDataDump[43]);
            this.UsedDevice.DataDump_Alarm2Count = (uint)(this.UsedDevice.RawDataDump[44] << 24) | (uint)(this.UsedDevice.RawDataDump[45] << 16) | (uint)(this.UsedDevice.RawDataDump[46] << 8) | (uint)(this.UsedDevice.RawDataDump[47]);
            this.UsedDevice.DataDump_Alarm3Count = (uint)(this.UsedDevice.RawDataDump[48] << 24) | (uint)(this.UsedDevice.RawDataDump[49] << 16) | (uint)(this.UsedDevice.RawDataDump[50] << 8) | (uint)(this.UsedDevice.RawDataDump[51]);
            this.UsedDevice.DataDump_Alarm4Count = (uint)(this.UsedDevice.RawDataDump[52] << 24) | (uint)(this.UsedDevice.RawDataDump[53] << 16) | (uint)(this.UsedDevice.RawDataDump[54] << 8) | (uint)(this.UsedDevice.RawDataDump[55]);

            // The four amp-hour counters are also kept as floats with one decimal, raw × 0.1, e.g.
            // raw 1234 gives 123.4.
            this.UsedDevice.DataDump_Float_AverageDischargeAh = (float)(this.UsedDevice.DataDump_AverageDischargeAh * 0.1);
            this.UsedDevice.DataDump_Float_DeepestDischargeAh = (float)(this.UsedDevice.DataDump_DeepestDischargeAh * 0.1);
            this.UsedDevice.DataDump_Float_TotalAmphoursRemoved = (float)(this.UsedDevice.DataDump_TotalAmphoursRemoved * 0.1);
            this.UsedDevice.DataDump_Float_TotalAmphoursCharged = (float)(this.UsedDevice.DataDump_TotalAmphoursCharged * 0.1);
            this.UsedDevice.ShowDataDump = 1;
        }

        /// <summary>
        /// Function dump for device ID 2596: big-endian 16-bit settings at fixed offsets within the
        /// first 224 bytes. The gaps between groups, such as 10–11, 16–19 and 26–39, are not read
        /// here and are left intact by the matching generator below.
        /// </summary>
        void ProcessExpertModularFunctionDump()
        {
            if (this.UsedDevice.RawDataDump.Count < 224)
                return;
            //Bank 1 (multiple)
            this.UsedDevice.DataDump_Bank1BatteryType = (ushort)(this.UsedDevice.RawDataDump[0] << 8 | this.UsedDevice.RawDataDump[1]);
            this.UsedDevice.DataDump_Bank1Capacity = (ushort)(this.UsedDevice.RawDataDump[2] << 8 | this.UsedDevice.RawDataDump[3]);
            this.UsedDevice.DataDump_Bank1NominalDischargeRate = (ushort)(this.UsedDevice.RawDataDump[4] << 8 | this.UsedDevice.RawDataDump[5]);
            this.UsedDevice.DataDump_Bank1NominalTemperature = (ushort)(this.UsedDevice.RawDataDump[6] << 8 | this.UsedDevice.RawDataDump[7]);
            this.UsedDevice.DataDump_Bank1PeukertExponent = (ushort)(this.UsedDevice.RawDataDump[8] << 8 | this.UsedDevice.RawDataDump[9]);
            // The exponent is shown as raw × 0.01 + 1, e.g. raw 25 gives 1.25.
            this.UsedDevice.DataDump_Float_BB1PeukertExponent = (float)(this.UsedDevice.DataDump_Bank1PeukertExponent * 0.01 + 1);
            this.UsedDevice.DataDump_Bank1AverageTemperature = (ushort)(this.UsedDevice.RawDataDump[12] << 8 | this.UsedDevice.RawDataDump[13]);
            // Bank 1 name word at 14 and 15; bank 2's group starts at 20 and bank 3's at 40.
            this.UsedDevice.DataDump_Bank1Name = (ushort)(this.UsedDevice.RawDataDump[14] << 8 | this.UsedDevice.RawDataDump[15]);

            //Bank 2 (multiple)
            this.UsedDevice.DataDump_Bank2InputFunction = (ushort)(this.UsedDevice.RawDataDump[20] << 8 | this.UsedDevice.RawDataDump[21]);
            this.UsedDevice.DataDump_Bank2BatteryType = (ushort)(this.UsedDevice.RawDataDump[22] << 8 | this.UsedDevice.RawDataDump[23]);
            this.UsedDevice.DataDump_Bank2Name = (ushort)(this.UsedDevice.RawDataDump[24] << 8 | this.UsedDevice.RawDataDump[25]);

            //Bank 3 (multiple)
            this.UsedDevice.DataDump_Bank3InputFunction = (ushort)(this.UsedDevice.RawDataDump[40] << 8 | this.UsedDevice.RawDataDump[41]);
            this.UsedDevice.DataDump_Bank3BatteryType = (ushort)(this.UsedDevice.RawDataDump[42] << 8 | this.UsedDevice.RawDataDump[43]);
            this.UsedDevice.DataDump_Bank3Name = (ushort)(this.UsedDevice.RawDataDump[44] << 8 | this.UsedDevice.RawDataDump[45]);

            //Functions
            this.UsedDevice.DataDump_TimeRemainingAverageFilter = (ushort)(this.UsedDevice.RawDataDump[60] << 8 | this.UsedDevice.RawDataDump[61]);
            this.UsedDevice.DataDump_EnableMaintenaceHourCount = (ushort)(this.UsedDevice.RawDataDump[62] << 8 | this.UsedDevice.RawDataDump[63]);
            this.UsedDevice.DataDump_MaintenaceInterval = (ushort)(this.UsedDevice.RawDataDump[64] << 8 | this.UsedDevice.RawDataDump[65]);

            // Alarm1
            this.UsedDevice.DataDump_Alarm1Type = (ushort)(this.UsedDevice.RawDataDump[80] << 8 | this.UsedDevice.RawDataDump[81]);
            this.UsedDevice.DataDump_Alarm1OnValue = (ushort)(this.UsedDevice.RawDataDump[82] << 8 | this.UsedDevice.RawDataDump[83]);
            this.UsedDevice.DataDump_Alarm1OffValue = (ushort)(this.UsedDevice.RawDataDump[84] << 8 | this.UsedDevice.RawDataDump[85]);
            this.UsedDevice.DataDump_Alarm1OnDelay = (ushort)(this.UsedDevice.RawDataDump[86] << 8 | this.UsedDevice.RawDataDump[87]);
            this.UsedDevice.DataDump_Alarm1OffDelay = (ushort)(this.UsedDevice.RawDataDump[88] << 8 | this.UsedDevice.RawDataDump[89]);
            this.UsedDevice.DataDump_Alarm1Warning = (ushort)(this.UsedDevice.RawDataDump[90] << 8 | this.UsedDevice.RawDataDump[91]);
            this.UsedDevice.DataDump_Alarm1Contact = (ushort)(this.UsedDevice.RawDataDump[94] << 8 | this.UsedDevice.RawDataDump[95]);

            // Alarm2
            this.UsedDevice.DataDump_Alarm2Type = (ushort)(this.UsedDevice.RawDataDump[100] << 8 | this.UsedDevice.RawDataDump[101]);
            this.UsedDevice.DataDump_Alarm2OnValue = (ushort)(this.UsedDevice.RawDataDump[102] << 8 | this.UsedDevice.RawDataDump[103]);
            this.UsedDevice.DataDump_Alarm2OffValue = (ushort)(this.UsedDevice.RawDataDump[104] << 8 | this.UsedDevice.RawDataDump[105]);
            this.UsedDevice.DataDump_Alarm2OnDelay = (ushort)(this.UsedDevice.RawDataDump[106] << 8 | this.UsedDevice.RawDataDump[107]);
            this.UsedDevice.DataDump_Alarm2OffDelay = (ushort)(this.UsedDevice.RawDataDump[108] << 8 | this.UsedDevice.RawDataDump[109]);
            this.UsedDevice.DataDump_Alarm2Warning = (ushort)(this.UsedDevice.RawDataDump[110] << 8 | this.UsedDevice.RawDataDump[111]);
            this.UsedDevice.DataDump_Alarm2Contact = (ushort)(this.UsedDevice.RawDataDump[114] << 8 | this.UsedDevice.RawDataDump[115]);

            // Alarm3
            this.UsedDevice.DataDump_Alarm3Type = (ushort)(this.UsedDevice.RawDataDump[120] << 8 | this.UsedDevice.RawDataDump[121]);
            this.UsedDevice.DataDump_Alarm3OnValue = (ushort)(this.UsedDevice.RawDataDump[122] << 8 | this.UsedDevice.RawDataDump[123]);
            this.UsedDevice.DataDump_Alarm3OffValue = (ushort)(this.UsedDevice.RawDataDump[124] << 8 | this.UsedDevice.RawDataDump[125]);
            this.UsedDevice.DataDump_Alarm3OnDelay = (ushort)(this.UsedDevice.RawDataDump[126] << 8 | this.UsedDevice.RawDataDump[127]);
            this.UsedDevice.DataDump_Alarm3OffDelay = (ushort)(this.UsedDevice.RawDataDump[128] << 8 | this.UsedDevice.RawDataDump[129]);
            this.UsedDevice.DataDump_Alarm3Warning = (ushort)(this.UsedDevice.RawDataDump[130] << 8 | this.UsedDevice.RawDataDump[131]);
            this.UsedDevice.DataDump_Alarm3Contact = (ushort)(this.UsedDevice.RawDataDump[134] << 8 | this.UsedDevice.RawDataDump[135]);

            // Alarm4
            this.UsedDevice.DataDump_Alarm4Type = (ushort)(this.UsedDevice.RawDataDump[140] << 8 | this.UsedDevice.RawDataDump[141]);
            this.UsedDevice.DataDump_Alarm4OnValue = (ushort)(this.UsedDevice.RawDataDump[142] << 8 | this.UsedDevice.RawDataDump[143]);
            this.UsedDevice.DataDump_Alarm4OffValue = (ushort)(this.UsedDevice.RawDataDump[144] << 8 | this.UsedDevice.RawDataDump[145]);
            this.UsedDevice.DataDump_Alarm4OnDelay = (ushort)(this.UsedDevice.RawDataDump[146] << 8 | this.UsedDevice.RawDataDump[147]);
            this.UsedDevice.DataDump_Alarm4OffDelay = (ushort)(this.UsedDevice.RawDataDump[148] << 8 | this.UsedDevice.RawDataDump[149]);
            this.UsedDevice.DataDump_Alarm4Warning = (ushort)(this.UsedDevice.RawDataDump[150] << 8 | this.UsedDevice.RawDataDump[151]);
            this.UsedDevice.DataDump_Alarm4Contact = (ushort)(this.UsedDevice.RawDataDump[154] << 8 | this.UsedDevice.RawDataDump[155]);

            // Display
            this.UsedDevice.DataDump_ShowVoltage = (ushort)(this.UsedDevice.RawDataDump[160] << 8 | this.UsedDevice.RawDataDump[161]);
            this.UsedDevice.DataDump_ShowCurrent = (ushort)(this.UsedDevice.RawDataDump[162] << 8 | this.UsedDevice.RawDataDump[163]);
            this.UsedDevice.DataDump_ShowPower = (ushort)(this.UsedDevice.RawDataDump[164] << 8 | this.UsedDevice.RawDataDump[165]);
            this.UsedDevice.DataDump_ShowAmpHours = (ushort)(this.UsedDevice.RawDataDump[166] << 8 | this.UsedDevice.RawDataDump[167]);
            this.UsedDevice.DataDump_ShowTimeRemaining = (ushort)(this.UsedDevice.RawDataDump[168] << 8 | this.UsedDevice.RawDataDump[169]);
            this.UsedDevice.DataDump_ShowTemperature = (ushort)(this.UsedDevice.RawDataDump[170] << 8 | this.UsedDevice.RawDataDump[171]);
            this.UsedDevice.DataDump_ShowBank2Voltage = (ushort)(this.UsedDevice.RawDataDump[174] << 8 | this.UsedDevice.RawDataDump[175]);
            this.UsedDevice.DataDump_ShowBank3Voltage = (ushort)(this.UsedDevice.RawDataDump[176] << 8 | this.UsedDevice.RawDataDump[177]);
            this.UsedDevice.DataDump_AutoHideParameter = (ushort)(this.UsedDevice.RawDataDump[178] << 8 | this.UsedDevice.RawDataDump[179]);
            this.UsedDevice.DataDump_BacklightTimer = (ushort)(this.UsedDevice.RawDataDump[180] << 8 | this.UsedDevice.RawDataDump[181]);
            this.UsedDevice.DataDump_BacklightAutoOn = (ushort)(this.UsedDevice.RawDataDump[182] << 8 | this.UsedDevice.RawDataDump[183]);
            this.UsedDevice.DataDump_AlarmContactPolarity = (ushort)(this.UsedDevice.RawDataDump[184] << 8 | this.UsedDevice.RawDataDump[185]);
            this.UsedDevice.DataDump_TemperatureUnits = (ushort)(this.UsedDevice.RawDataDump[186] << 8 | this.UsedDevice.RawDataDump[187]);

            //AutoSync
            this.UsedDevice.DataDump_AutoSyncMode = (ushort)(this.UsedDevice.RawDataDump[200] << 8 | this.UsedDevice.RawDataDump[201]);
            this.UsedDevice.DataDump_AutoSyncVoltage = (ushort)(this.UsedDevice.RawDataDump[202] << 8 | this.UsedDevice.RawDataDump[203]);
            this.UsedDevice.DataDump_AutoSyncCurrent = (ushort)(this.UsedDevice.RawDataDump[204] << 8 | this.UsedDevice.RawDataDump[205]);
            this.UsedDevice.DataDump_AutoSyncTime = (ushort)(this.UsedDevice.RawDataDump[206] << 8 | this.UsedDevice.RawDataDump[207]);
            this.UsedDevice.DataDump_AutoSyncSensitivity = (ushort)(this.UsedDevice.RawDataDump[208] << 8 | this.UsedDevice.RawDataDump[209]);

            // Bank Series cell
            this.UsedDevice.DataDump_Bank1SeriesCellCount = (ushort)(this.UsedDevice.RawDataDump[212] << 8 | this.UsedDevice.RawDataDump[213]);
            this.UsedDevice.DataDump_Bank2SeriesCellCount = (ushort)(this.UsedDevice.RawDataDump[214] << 8 | this.UsedDevice.RawDataDump[215]);
            this.UsedDevice.DataDump_Bank3SeriesCellCount = (ushort)(this.UsedDevice.RawDataDump[216] << 8 | this.UsedDevice.RawDataDump[217]);
            this.UsedDevice.DataDump_TemperatureAveragingFilter = (ushort)(this.UsedDevice.RawDataDump[222] << 8 | this.UsedDevice.RawDataDump[223]);
            this.UsedDevice.ShowDataDump = 1;
        }

        /// <summary>
        /// The Soltatec 2 layout is little-endian: low byte at the even offset. It must match
        /// GenerateSoltatec2FunctionDump.
        /// </summary>
        void ProcessSoltatec2FunctionDump()
        {
            // Needs 204 bytes, one past the highest offset read (203). The three banks repeat one
            // field pattern at a 64-byte stride, bank 1 at 0, bank 2 at 64 and bank 3 at 128, with
            // the name word 20 bytes into each.
            if (this.UsedDevice.RawDataDump.Count < 204)
                return;
            // Bank 1 (multiple)
            this.UsedDevice.DataDump_Bank1BatteryType = (ushort)(this.UsedDevice.RawDataDump[1] << 8 | this.UsedDevice.RawDataDump[0]);
            this.UsedDevice.DataDump_Bank1ChargingVoltage = (ushort)(this.UsedDevice.RawDataDump[3] << 8 | this.UsedDevice.RawDataDump[2]);
            this.UsedDevice.DataDump_Bank1FloatVoltage = (ushort)(this.UsedDevice.RawDataDump[5] << 8 | this.UsedDevice.RawDataDump[4]);
            this.UsedDevice.DataDump_Bank1MaxChargeCurrent = (ushort)(this.UsedDevice.RawDataDump[7] << 8 | this.UsedDevice.RawDataDump[6]);
            this.UsedDevice.DataDump_Bank1ExitCurrent = (ushort)(this.UsedDevice.RawDataDump[9] << 8 | this.UsedDevice.RawDataDump[8]);
            this.UsedDevice.DataDump_Bank1RestartVoltage = (ushort)(this.UsedDevice.RawDataDump[11] << 8 | this.UsedDevice.RawDataDump[10]);
            this.UsedDevice.DataDump_Bank1FloatEnable = (ushort)(this.UsedDevice.RawDataDump[13] << 8 | this.UsedDevice.RawDataDump[12]);
            this.UsedDevice.DataDump_Bank1TemperatureCompensation = (ushort)(this.UsedDevice.RawDataDump[15] << 8 | this.UsedDevice.RawDataDump[14]);
            this.UsedDevice.DataDump_Bank1Name = (ushort)(this.UsedDevice.RawDataDump[21] << 8 | this.UsedDevice.RawDataDump[20]);

            // Bank 2 (multiple)
            this.UsedDevice.DataDump_Bank2BatteryType = (ushort)(this.UsedDevice.RawDataDump[65] << 8 | this.UsedDevice.RawDataDump[64]);
            this.UsedDevice.DataDump_Bank2ChargingVoltage = (ushort)(this.UsedDevice.RawDataDump[67] << 8 | this.UsedDevice.RawDataDump[66]);
            this.UsedDevice.DataDump_Bank2FloatVoltage = (ushort)(this.UsedDevice.RawDataDump[69] << 8 | this.UsedDevice.RawDataDump[68]);
            this.UsedDevice.DataDump_Bank2MaxChargeCurrent = (ushort)(this.UsedDevice.RawDataDump[71] << 8 | this.UsedDevice.RawDataDump[70]);
            this.UsedDevice.DataDump_Bank2ExitCurrent = (ushort)(this.UsedDevice.RawDataDump[73] << 8 | this.UsedDevice.RawDataDump[72]);
            this.UsedDevice.DataDump_Bank2RestartVoltage = (ushort)(this.UsedDevice.RawDataDump[75] << 8 | this.UsedDevice.RawDataDump[74]);
            this.UsedDevice.DataDump_Bank2FloatEnable = (ushort)(this.UsedDevice.RawDataDump[77] << 8 | this.UsedDevice.RawDataDump[76]);
            this.UsedDevice.DataDump_Bank2TemperatureCompensation = (ushort)(this.UsedDevice.RawDataDump[79] << 8 | this.UsedDevice.RawDataDump[78]);
            this.UsedDevice.DataDump_Bank2Name = (ushort)(this.UsedDevice.RawDataDump[85] << 8 | this.UsedDevice.RawDataDump[84]);

            // Bank 3 (multiple)
            this.UsedDevice.DataDump_Bank3BatteryType = (ushort)(this.UsedDevice.RawDataDump[129] << 8 | this.UsedDevice.RawDataDump[128]);
            this.UsedDevice.DataDump_Bank3ChargingVoltage = (ushort)(this.UsedDevice.RawDataDump[131] << 8 | this.UsedDevice.RawDataDump[130]);
            this.UsedDevice.DataDump_Bank3FloatVoltage = (ushort)(this.UsedDevice.RawDataDump[133] << 8 | this.UsedDevice.RawDataDump[132]);
            this.UsedDevice.DataDump_Bank3MaxChargeCurrent = (ushort)(this.UsedDevice.RawDataDump[135] << 8 | this.UsedDevice.RawDataDump[134]);
            this.UsedDevice.DataDump_Bank3ExitCurrent = (ushort)(this.UsedDevice.RawDataDump[137] << 8 | this.UsedDevice.RawDataDump[136]);
            this.UsedDevice.DataDump_Bank3RestartVoltage = (ushort)(this.UsedDevice.RawDataDump[139] << 8 | this.UsedDevice.RawDataDump[138]);
            this.UsedDevice.DataDump_Bank3FloatEnable = (ushort)(this.UsedDevice.RawDataDump[141] << 8 | this.UsedDevice.RawDataDump[140]);
            this.UsedDevice.DataDump_Bank3TemperatureCompensation = (ushort)(this.UsedDevice.RawDataDump[143] << 8 | this.UsedDevice.RawDataDump[142]);
            this.UsedDevice.DataDump_Bank3Name = (ushort)(this.UsedDevice.RawDataDump[149] << 8 | this.UsedDevice.RawDataDump[148]);

            // Power supply
            this.UsedDevice.DataDump_PowerSupplyVoltage = (ushort)(this.UsedDevice.RawDataDump[193] << 8 | this.UsedDevice.RawDataDump[192]);
            this.UsedDevice.DataDump_PowerSupplyCurrent = (ushort)(this.UsedDevice.RawDataDump[195] << 8 | this.UsedDevice.RawDataDump[194]);
            this.UsedDevice.DataDump_PowerSupplyEnable = (ushort)(this.UsedDevice.RawDataDump[197] << 8 | this.UsedDevice.RawDataDump[196]);

            // System
            this.UsedDevice.DataDump_SystemRemoteSwitchPolarity = (ushort)(this.UsedDevice.RawDataDump[203] << 8 | this.UsedDevice.RawDataDump[202]);
            this.UsedDevice.ShowDataDump = 1;
        }

        /// <summary>
        /// The Soltatec DC layout is little-endian and must match
        /// GenerateSoltatecDCFunctionDump.
        /// </summary>
        void ProcessSoltatecDCFunctionDump()
        {
            // Needs 176 bytes, one past the highest offset read (175). Charge programs 1 to 4 sit
            // at a 32-byte stride from offset 64, each with battery type at +0, bulk/absorption
            // voltage at +6, float voltage at +8 and exit current at +14.
            if (this.UsedDevice.RawDataDump.Count < 176)
                return;
            // BMS Input
            this.UsedDevice.DataDump_BMSInputFunction = (ushort)(this.UsedDevice.RawDataDump[1] << 8 | this.UsedDevice.RawDataDump[0]);
            this.UsedDevice.DataDump_BMSInputOnDelay = (ushort)(this.UsedDevice.RawDataDump[3] << 8 | this.UsedDevice.RawDataDump[2]);
            this.UsedDevice.DataDump_BMSInputOffDelay = (ushort)(this.UsedDevice.RawDataDump[5] << 8 | this.UsedDevice.RawDataDump[4]);

            //StatusOutput
            this.UsedDevice.DataDump_StatusOutputFunction = (ushort)(this.UsedDevice.RawDataDump[15] << 8 | this.UsedDevice.RawDataDump[14]);

            // Output
            this.UsedDevice.DataDump_OutputID = (ushort)(this.UsedDevice.RawDataDump[29] << 8 | this.UsedDevice.RawDataDump[28]);
            this.UsedDevice.DataDump_OutputName = (ushort)(this.UsedDevice.RawDataDump[31] << 8 | this.UsedDevice.RawDataDump[30]);
            this.UsedDevice.DataDump_StartVoltage = (ushort)(this.UsedDevice.RawDataDump[33] << 8 | this.UsedDevice.RawDataDump[32]);
            this.UsedDevice.DataDump_StartDelay = (ushort)(this.UsedDevice.RawDataDump[35] << 8 | this.UsedDevice.RawDataDump[34]);
            this.UsedDevice.DataDump_StopVoltageSlow = (ushort)(this.UsedDevice.RawDataDump[37] << 8 | this.UsedDevice.RawDataDump[36]);
            this.UsedDevice.DataDump_StopDelaySlow = (ushort)(this.UsedDevice.RawDataDump[39] << 8 | this.UsedDevice.RawDataDump[38]);
            this.UsedDevice.DataDump_StopVoltageFast = (ushort)(this.UsedDevice.RawDataDump[41] << 8 | this.UsedDevice.RawDataDump[40]);
            this.UsedDevice.DataDump_StopDelayFast = (ushort)(this.UsedDevice.RawDataDump[43] << 8 | this.UsedDevice.RawDataDump[42]);

            // Charge Process
            this.UsedDevice.DataDump_MaxChargeCurrent = (ushort)(this.UsedDevice.RawDataDump[57] << 8 | this.UsedDevice.RawDataDump[56]);
            this.UsedDevice.DataDump_BatteryTemperature = (ushort)(this.UsedDevice.RawDataDump[61] << 8 | this.UsedDevice.RawDataDump[60]);
            this.UsedDevice.DataDump_Program1BatteryType = (ushort)(this.UsedDevice.RawDataDump[65] << 8 | this.UsedDevice.RawDataDump[64]);
            this.UsedDevice.DataDump_Program1BulkAbsorptionVoltage = (ushort)(this.UsedDevice.RawDataDump[71] << 8 | this.UsedDevice.RawDataDump[70]);
            this.UsedDevice.DataDump_Program1FloatVoltage = (ushort)(this.UsedDevice.RawDataDump[73] << 8 | this.UsedDevice.RawDataDump[72]);
            this.UsedDevice.DataDump_Program1ExitCurrent = (ushort)(this.UsedDevice.RawDataDump[79] << 8 | this.UsedDevice.RawDataDump[78]);
            this.UsedDevice.DataDump_Program2BatteryType = (ushort)(this.UsedDevice.RawDataDump[97] << 8 | this.UsedDevice.RawDataDump[96]);
            this.UsedDevice.DataDump_Program2BulkAbsorptionVoltage = (ushort)(this.UsedDevice.RawDataDump[103] << 8 | this.UsedDevice.RawDataDump[102]);
            this.UsedDevice.DataDump_Program2FloatVoltage = (ushort)(this.UsedDevice.RawDataDump[105] << 8 | this.UsedDevice.RawDataDump[104]);
            this.UsedDevice.DataDump_Program2ExitCurrent = (ushort)(this.UsedDevice.RawDataDump[111] << 8 | this.UsedDevice.RawDataDump[110]);
            this.UsedDevice.DataDump_Program3BatteryType = (ushort)(this.UsedDevice.RawDataDump[129] << 8 | this.UsedDevice.RawDataDump[128]);
            this.UsedDevice.DataDump_Program3BulkAbsorptionVoltage = (ushort)(this.UsedDevice.RawDataDump[135] << 8 | this.UsedDevice.RawDataDump[134]);
            this.UsedDevice.DataDump_Program3FloatVoltage = (ushort)(this.UsedDevice.RawDataDump[137] << 8 | this.UsedDevice.RawDataDump[136]);
            this.UsedDevice.DataDump_Program3ExitCurrent = (ushort)(this.UsedDevice.RawDataDump[143] << 8 | this.UsedDevice.RawDataDump[142]);
            this.UsedDevice.DataDump_Program4BatteryType = (ushort)(this.UsedDevice.RawDataDump[161] << 8 | this.UsedDevice.RawDataDump[160]);
            this.UsedDevice.DataDump_Program4BulkAbsorptionVoltage = (ushort)(this.UsedDevice.RawDataDump[167] << 8 | this.UsedDevice.RawDataDump[166]);
            this.UsedDevice.DataDump_Program4FloatVoltage = (ushort)(this.UsedDevice.RawDataDump[169] << 8 | this.UsedDevice.RawDataDump[168]);
            this.UsedDevice.DataDump_Program4ExitCurrent = (ushort)(this.UsedDevice.RawDataDump[175] << 8 | this.UsedDevice.RawDataDump[174]);
            this.UsedDevice.DataDump_ChargeProgram = (ushort)(this.UsedDevice.RawDataDump[55] << 8 | this.UsedDevice.RawDataDump[54]);
            this.UsedDevice.ShowDataDump = 1;
        }

        //Transmit
        public void SendQuickLinkData(byte[] DataToSend, byte DestinationAddress, UInt32 PGN)
        {
            // Builds one frame and hands it to the platform Bluetooth service: 0xAA, source 0xFD,
            // destination, PGN low and high with bit 16 dropped (0x1F003 goes out as 0xF003), data
            // length, escaped data, escaped checksum and 0x99. Example: SendNAMERequest produces
            // AA FD 00 00 EA 03 00 EE 00 28 99.
            byte Checksum;
            List<byte> SendQuickLinkMessage = new List<byte>();
        
            SendQuickLinkMessage.Add(0xAA); // First sync byte
            SendQuickLinkMessage.Add(0xFD);
            SendQuickLinkMessage.Add(DestinationAddress);
            UInt32 PGNTemp = PGN & 0x0000FFFF;

            SendQuickLinkMessage.Add((byte)(PGNTemp & 0x000000FF)); // PGN lower Byte
            SendQuickLinkMessage.Add((byte)((PGNTemp & 0x0000FF00) >> 8)); // PGN upper Byte
            // The length is one byte, so a payload must stay below 256 bytes; the largest sent in
            // this class is 68, a 4-byte header plus a 64-byte block.
            SendQuickLinkMessage.Add((byte)DataToSend.Length); // Data Length
            
            // The checksum starts with the header bytes after 0xAA and then adds each unescaped
            // data byte; the byte sent is its negation, so the receiver's sum comes to 0. For the
            // NAME request the sum is 0x2D8, its low byte 0xD8, and 0x28 is sent.
            Checksum = (byte)(0xFD + DestinationAddress + (byte)((PGNTemp & 0x000000FF)) +
                                (byte)((PGNTemp & 0x0000FF00) >> 8) + DataToSend.Length);
            for (int cnt = 0; cnt < DataToSend.Length; cnt += 1) // check if byte is one of the control characters, in these cases insert a escape sequence byte first
            {
                // Data bytes equal to the end, escape or start marker are sent as 0xA9 followed by
                // the byte XOR 0x20, e.g. 0x99 becomes A9 B9.
                switch (DataToSend[cnt])
                {
                    case 0x99: // end of frame
                        SendQuickLinkMessage.Add(0xA9);
                        SendQuickLinkMessage.Add(0xB9);
                        break;
                    case 0xA9: // escape charachter
                        SendQuickLinkMessage.Add(0xA9);
                        SendQuickLinkMessage.Add(0x89);
                        break;
                    case 0xAA: // start of frame
                        SendQuickLinkMessage.Add(0xA9);
                        SendQuickLinkMessage.Add(0x8A);
                        break;
                    default:
                        SendQuickLinkMessage.Add(DataToSend[cnt]);
                        break;
                }
                Checksum += DataToSend[cnt];
            }
        // The checksum byte can itself equal a marker and is escaped the same way.
        switch ((byte)(0 - Checksum))
        {
            case 0x99:
                SendQuickLinkMessage.Add(0xA9);
                SendQuickLinkMessage.Add(0xB9);
                break;
            case 0xA9:
                SendQuickLinkMessage.Add(0xA9);
                SendQuickLinkMessage.Add(0x89);
                break;
            case 0xAA:
                SendQuickLinkMessage.Add(0xA9);
                SendQuickLinkMessage.Add(0x8A);
                break;
            default:
                SendQuickLinkMessage.Add((byte)(0 - Checksum));
                break;
        }
            SendQuickLinkMessage.Add(0x99); // End of Frame Byte
            if(PGN == 0xD600){Console.WriteLine("break");}
            var Buffer = SendQuickLinkMessage.ToArray();
            // Sending goes through the IBluetoothInterface registered with DependencyService; this
            // method neither waits for nor checks any reply.
            DependencyService.Get<IBluetoothInterface>().SendDataViaBluetooth(Buffer);
        }

        //BT Software version 103 or later needed for new Info messages
        public void SendNAMERequest() // works even for devices that do not respond to ISO Request
        {
            // The payload 00 EE 00 is 0xEE00 in little-endian order, the PGN of the NAME reply
            // decoded in quicklinkCIProcessMessages.
            byte[] DataBuff = new byte[] { 0x00, 0xEE, 0x00 };
            SendQuickLinkData(DataBuff, 0x00, 0xEA00);
        }

        public void SendAll() //Informationrequest not working om old Dongles
        {
            // The newer form is an empty 0xEF00 message; the older form sends eight 0xFF bytes
            // under 0x1F003, which goes out as 0xF003.
            if (this.UsedDevice.UseDeprecatedCommands == 0) // operation mode and PIN
            {
                byte[] DataBuff = new byte[0];
                // An empty payload still produces a complete frame, with length byte 0 and the
                // checksum covering only the header.
                SendQuickLinkData(DataBuff, 0x00, 0xEF00);
            }
            else
            {
                byte[] DataBuff = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF};
                SendQuickLinkData(DataBuff, 0x00, 0x1F003);
            }
        }

        //Request Data-dumps
        public void RequestStatusDump()
        {
            // Dump reads start only from idle; a call in any other state is ignored without
            // feedback.
            if(UsedDevice.CurrentState == 4)
                this.UsedDevice.CurrentState = 6;
        }

        public void RequestHistoryDump()
        {
            if (UsedDevice.CurrentState == 4)
                this.UsedDevice.CurrentState = 9;
        }

        public void RequestFunctionDump()
        {
            if (UsedDevice.CurrentState == 4)
                this.UsedDevice.CurrentState = 12;
        }

        public void SendStatusDumpRequest()
        {
            // For device ID 2596 the mask is reset and one block is expected. RawDataDump is
            // cleared for every device, so a function dump write afterwards needs a new function
            // dump read to pass its length check.
            if(this.UsedDevice.SOLRODOR_DeviceID == 2596) //CI (Expert modular)
            {
                this.UsedDevice.ReceivedDataFrameMask = 0;
                this.ExpectedDataFrameMask = 0x00010000; //Only one block
            }
            this.UsedDevice.RawDataDump.Clear();
            if (this.UsedDevice.UseDeprecatedCommands == 1)
            {
                // Older command: 0xEA00 with 0xEA, 0xFF, 0x01, where 0xEA is the low byte of
                // 0x1FFEA, the PGN whose blocks fill the bit this request waits for. Newer
                // command: 0xD400 with first byte 0x02.
                byte[] DataBuff = new byte[] { 0xEA, 0xFF, 0x01 };
                SendQuickLinkData(DataBuff, 0x00, 0xEA00);
            }
            else
            {
                byte[] DataBuff = new byte[] { 0x02, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                SendQuickLinkData(DataBuff, 0x00, 0xD400);
            }
        }

        public void SendHistoryDumpRequest()
        {
            // Same pattern as the status request, with first byte 0xE6 or 0x01 and expected bit
            // 0x100, which 0x1FFE6 blocks set.
            if(this.UsedDevice.SOLRODOR_DeviceID == 2596) //CI (Expert modular)
            {
                this.UsedDevice.ReceivedDataFrameMask = 0;
                this.ExpectedDataFrameMask = 0x00000100; //Only one block
            }
            this.UsedDevice.RawDataDump.Clear();
            if (this.UsedDevice.UseDeprecatedCommands == 1)
            {
                byte[] DataBuff = new byte[] { 0xE6, 0xFF, 0x01 };
                SendQuickLinkData(DataBuff, 0x00, 0xEA00);
            }
            else
            {
                byte[] DataBuff = new byte[] { 0x01, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                SendQuickLinkData(DataBuff, 0x00, 0xD400);
            }
        }

        public void SendFunctionDumpRequest()
        {
            // Sets the expected block mask per device ID; for any other ID it sets state 4 and
            // returns without clearing RawDataDump or sending anything.
            switch (this.UsedDevice.SOLRODOR_DeviceID) //depends on device
            {
                case 536://Omni charge 2
                case 537:
                case 544:
                case 545:
                    this.UsedDevice.ReceivedDataFrameMask = 0;
                    this.ExpectedDataFrameMask = 0x0000000F; //Four 64 byte messages
                    break;
                case 796://Omni charge DC / BMS
                case 798:
                    this.UsedDevice.ReceivedDataFrameMask = 0;
                    this.ExpectedDataFrameMask = 0x00000007; //Three 64 byte messages
                    break;
                case 2596: //CI (Expert modular)
                    this.UsedDevice.ReceivedDataFrameMask = 0;
                    this.ExpectedDataFrameMask = 0x0000000F; //Four 64 byte messages
                    break;
                default:
                    this.UsedDevice.CurrentState = 4;
                    return;
            }
            this.UsedDevice.RawDataDump.Clear();
            if (this.UsedDevice.UseDeprecatedCommands == 1)
            {
                // 0xE2 is the low byte of 0x1FFE2, one of the two PGNs whose blocks fill the low
                // mask bits; the newer form uses first byte 0x00 under 0xD400, next to 0x02 and
                // 0x01 in the other two dump requests.
                byte[] DataBuff = new byte[] { 0xE2, 0xFF, 0x01 };
                SendQuickLinkData(DataBuff, 0x00, 0xEA00);
            }
            else
            {
                byte[] DataBuff = new byte[] { 0x00, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                SendQuickLinkData(DataBuff, 0x00, 0xD400);
            }
        }
        
        //Writedump
        public void StartFunctionDumpWrite()
        {
            // Starts writing the edited function settings back. DumpWriteCompleted goes to 0, the
            // dump must still hold the full four or three blocks read earlier, the matching
            // generator writes the fields into RawDataDump, and SendDataFrameMask lists the blocks
            // to send. A dump that is too short reports 2 at once; an unknown device ID returns
            // with the flag left at 0.
            this.UsedDevice.DumpWriteCompleted = 0;
            switch (this.UsedDevice.SOLRODOR_DeviceID)
            {
                case 536://Omni charge 2
                case 537:
                case 544:
                case 545:
                    // The write reuses the bytes of the last function dump read, so a full
                    // function dump must have been read first.
                    if (this.UsedDevice.RawDataDump.Count < 4 * 64)
                    {
                        this.UsedDevice.DumpWriteCompleted = 2;
                        return;
                    }
                    GenerateSoltatec2FunctionDump();
                    this.UsedDevice.SendDataFrameMask = 0x0000000F; // Four 64 Byte messages
                    break;
                case 796://Omni charge DC / BMS
                case 798:
                    if (this.UsedDevice.RawDataDump.Count < 3 * 64)
                    {
                        this.UsedDevice.DumpWriteCompleted = 2;
                        return;
                    }
                    GenerateSoltatecDCFunctionDump();
                    this.UsedDevice.SendDataFrameMask = 0x00000007; // Three 64 Byte messages
                    break;
                case 2596: //CI (Expert modular)
                    if (this.UsedDevice.RawDataDump.Count < 4 * 64)
                    {
                        this.UsedDevice.DumpWriteCompleted = 2;
                        return;
                    }
                    GenerateExpertModularFunctionDump();
                    this.UsedDevice.SendDataFrameMask = 0x0000000F; // Four 64 Byte messages
                    break;
                default:
                    return;
            }
            // The write sequence begins only from idle, with Retrys starting at 0 for the whole
            // write.
            if(this.UsedDevice.CurrentState == 4)
            {
                Retrys = 0;
                this.UsedDevice.CurrentState = 15;
            }
        }

        void PrepareFunctionWrite()
        {
            // ReceivedAck is cleared before sending so an acknowledge left from an earlier
            // exchange is not taken as the answer to this one.
            this.UsedDevice.ReceivedAck = 0;
            byte[] DataBuff = new byte[0];
            // Older firmware uses 0x1FFE0, which goes out as 0xFFE0, and newer firmware 0xD500;
            // both carry no data.
            if (this.UsedDevice.UseDeprecatedCommands == 1)
                SendQuickLinkData(DataBuff, 0x00, 0x1FFE0);
            else
                SendQuickLinkData(DataBuff, 0x00, 0xD500);
        }

        void SendRawDataBlock()
        {
            UInt32 temp;
            int offset = 0;
            byte[] DataBuff;
            // Finds the lowest set bit of SendDataFrameMask; block n starts at n × 64, e.g. mask
            // 0xC gives bit 2 and offset 128. An empty mask sends nothing.
            if (this.UsedDevice.SendDataFrameMask > 0)
            {
                for (int cnt = 0; cnt < 32; cnt += 1)
                {
                    // Same lowest-bit search as UpdateSendMask; the two must pick the same bit so
                    // that the acknowledged block is the one cleared.
                    if (cnt == 0)
                        temp = 0x00000001;
                    else
                        temp = 1u << cnt;
                    if ((this.UsedDevice.SendDataFrameMask & temp) == temp)
                    {
                        offset = cnt * 64;
                        break;
                    }
                }
            }
            else
                return;

            // GetRange needs 64 bytes from offset onward, which StartFunctionDumpWrite's length
            // check ensures for every block in the mask when the write starts.
            List<byte> TempBuff = this.UsedDevice.RawDataDump.GetRange(offset, 0x40);
            // Inserting at index 0 in reverse builds the header offset low, offset high, 0x40,
            // 0x00, the same 4-byte header the 0xD600 handler strips; 0x40 equals the 64 data
            // bytes that follow, and offset 128 gives 80 00 40 00.
            TempBuff.Insert(0, 0x00);
            TempBuff.Insert(0, 0x40);
            TempBuff.Insert(0, (byte)((offset >> 8) & 0xFF));
            TempBuff.Insert(0, (byte)(offset & 0xFF));

            DataBuff = TempBuff.ToArray();
            this.UsedDevice.ReceivedAck = 0;
            if (this.UsedDevice.UseDeprecatedCommands == 1)
                SendQuickLinkData(DataBuff, 0x00, 0x1FFE2);
            else
                SendQuickLinkData(DataBuff, 0x00, 0xD600);
            // Blocks get 10 ticks, roughly 5 seconds, instead of the usual 4.
            this.UsedDevice.TimeOutCounter = 10;
        }

        void FinalizeFunctionWrite()
        {
            byte[] DataBuff = new byte[0];
            this.UsedDevice.ReceivedAck = 0;
            // Older 0x1FFE3, sent as 0xFFE3, or newer 0xD700, both empty; the wait in state 28
            // uses 4 ticks.
            if (this.UsedDevice.UseDeprecatedCommands == 1)
                SendQuickLinkData(DataBuff, 0x00, 0x1FFE3);
            else
                SendQuickLinkData(DataBuff, 0x00, 0xD700);
            this.UsedDevice.TimeOutCounter = 4;
        }

        //Reset
        public void StartReset(int ResetType)
        {
            // Resets start only from idle; any other state ignores the call and leaves
            // ResetCompleted unchanged.
            if(this.UsedDevice.CurrentState == 4)
            {
                this.TypeOfResetValue = ResetType;
                this.UsedDevice.CurrentState = 20;
            }
        }

        void SendResetData()
        {
            byte[] DataBuff;
            // Each payload is eight 0xFF bytes with exactly one bit cleared: bit 1 of byte 0 for
            // bank 1, bit 7 of byte 0 for bank 2, bit 5 of byte 2 for bank 3, bit 7 of byte 3 for
            // energy and bit 5 of byte 0 for samples.
            switch (TypeOfResetValue)
            {
                case 0: //Clear bank 1
                    DataBuff = new byte[] { 0xFD, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                    break;
                case 1: //Clear bank 2
                    DataBuff = new byte[] { 0x7F, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                    break;
                case 2: //Clear bank 3
                    DataBuff = new byte[] { 0xFF, 0xFF, 0xDF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                    break;
                case 3: //Clear Energy
                    DataBuff = new byte[] { 0xFF, 0xFF, 0xFF, 0x7F, 0xFF, 0xFF, 0xFF, 0xFF };
                    break;
                case 4: //Clear Samples
                    DataBuff = new byte[] { 0xDF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                    break;
                default:
                    // An unknown selector reports failure and sends nothing.
                    this.UsedDevice.ResetCompleted = 2;
                    return;
            }
            this.UsedDevice.ReceivedAck = 0;
            if (this.UsedDevice.UseDeprecatedCommands == 1)
                SendQuickLinkData(DataBuff, 0x00, 0x1FFF8);
            else
                SendQuickLinkData(DataBuff, 0x00, 0xE400);
            this.UsedDevice.TimeOutCounter = 4;
        }
       
        //Lock/Unlock
        public void StartLockSequence(uint pincode)
        {
            // Encodes the PIN into four bytes and schedules state 22; outside idle it reports 3 at
            // once. Only the low 16 bits of pincode affect the result: bytes 0 and 1 come from
            // ~pincode + 0x79B9, bytes 2 and 3 from pincode + 0x9E37, then an XOR chain mixes
            // them. Example: PIN 0 gives B8 79 37 9E before the chain and D0 C1 F6 68 after it.
            if(this.UsedDevice.CurrentState == 4)
            {
                UInt32 Temp;
                Temp = ~pincode + 0x79B9;
                this.PINData[0] = (byte)(Temp);
                this.PINData[1] = (byte)(Temp >> 0x08);
                Temp = pincode + 0x9E37;
                this.PINData[2] = (byte)(Temp);
                this.PINData[3] = (byte)(Temp >> 0x08);
                // The chain order matters: each step XORs with the byte the step before has just
                // changed, and the last step folds the new byte 3 back into byte 0.
                this.PINData[1] = this.PINData[0] ^ this.PINData[1];
                this.PINData[2] = this.PINData[1] ^ this.PINData[2];
                this.PINData[3] = this.PINData[2] ^ this.PINData[3];
                this.PINData[0] = this.PINData[3] ^ this.PINData[0];

                this.LockOrUnlock = 1;
                this.UsedDevice.CurrentState = 22;
            }
            else
                this.UsedDevice.PinUpdateCompleted = 3;
        }

        /// <summary>
        /// Same encoding as StartLockSequence; only the first payload byte differs, 0 here and 1
        /// there.
        /// </summary>
        public void StartUnlockSequence(uint pincode)
        {
            if (this.UsedDevice.CurrentState == 4)
            {
                UInt32 Temp;
                Temp = ~pincode + 0x79B9;
                this.PINData[0] = (byte)(Temp);
                this.PINData[1] = (byte)(Temp >> 0x08);
                Temp = pincode + 0x9E37;
                this.PINData[2] = (byte)(Temp);
                this.PINData[3] = (byte)(Temp >> 0x08);
                this.PINData[1] = this.PINData[0] ^ this.PINData[1];
                this.PINData[2] = this.PINData[1] ^ this.PINData[2];
                this.PINData[3] = this.PINData[2] ^ this.PINData[3];
                this.PINData[0] = this.PINData[3] ^ this.PINData[0];

                this.LockOrUnlock = 0;
                this.UsedDevice.CurrentState = 22;
            }
            else
                this.UsedDevice.PinUpdateCompleted = 3;
        }

        void WriteLockOrUnlockData()
        {
            // Payload: lock byte, three 0xFF, then the four PIN bytes. Older firmware uses
            // 0x1FFFA, sent as 0xFFFA, and newer firmware 0xE300.
            byte[] DataBuff = new byte[] { this.LockOrUnlock, 0xFF, 0xFF, 0xFF, (byte)this.PINData[0], (byte)this.PINData[1], (byte)this.PINData[2], (byte)this.PINData[3] };
            this.UsedDevice.ReceivedAck = 0;
            if (this.UsedDevice.UseDeprecatedCommands == 1)
                SendQuickLinkData(DataBuff, 0x00, 0x1FFFA);
            else
                SendQuickLinkData(DataBuff, 0x00, 0xE300);
            this.UsedDevice.TimeOutCounter = 4;
        }

        // change name
        public void StartDeviceNameChange(string nametochange)
        {
            // Renames start only from idle; in any other state NameChangeCompleted is set to 3 at
            // once.
            if (this.UsedDevice.CurrentState == 4)
            {
                this.NameChangeString = nametochange;
                this.UsedDevice.CurrentState = 24;
            }
            else
                this.UsedDevice.NameChangeCompleted = 3; //timeout
        }

        // must be attempted unso dongle isnt put into reset mode if connection is lost
        void WriteDeviceName()
        {
            byte[] DataBuff;
            List<byte> TempBuff = new List<byte>();
            // ReceivedAck is cleared before the frame goes out, so state 25 only reacts to the
            // reply to this write.
            this.UsedDevice.ReceivedAck = 0;
            // The name is sent as exactly 32 ASCII bytes: shorter names are padded with zeros,
            // longer ones cut to their first 32 characters, and the cut string also replaces
            // NameChangeString. Example: "Van" gives 'V', 'a', 'n' and 29 zero bytes.
            if (NameChangeString.Length < 32)
            {
                TempBuff.AddRange(System.Text.Encoding.ASCII.GetBytes(NameChangeString));
                for (int cnt = 0; cnt < (32 - NameChangeString.Length); cnt += 1)
                {
                    TempBuff.Add((byte)0);
                }
            }
            else if(NameChangeString.Length == 32)
            {
                TempBuff.AddRange(System.Text.Encoding.ASCII.GetBytes(NameChangeString));
            }
            else
            {
                NameChangeString = NameChangeString.Substring(0,32);
                TempBuff.AddRange(System.Text.Encoding.ASCII.GetBytes(NameChangeString));
            }
            // State 25 stores this value in the XML and on-screen lists only after a positive
            // acknowledge.
            this.NewDeviceNameString = NameChangeString;
            if (this.UsedDevice.UseDeprecatedCommands == 1)
            {
                // Older firmware receives just the 32 name bytes under 0x1F001, sent as 0xF001.
                DataBuff = TempBuff.ToArray();
                SendQuickLinkData(DataBuff, 0x00, 0x1F001);
            }
            else
            {
                // The newer command wraps the name in 0xEB00 with a 4-byte prefix; its first two
                // bytes read little-endian give 0xF000, the wire form of the 0x1F000 name reply,
                // and 0x20 equals the 32 name bytes, making a 36-byte payload.
                TempBuff.InsertRange(0, new byte[] { 0x00, 0xF0, 0x01, 0x20 });
                DataBuff = TempBuff.ToArray();
                SendQuickLinkData(DataBuff, 0x00, 0xEB00);
            }            
            this.UsedDevice.TimeOutCounter = 4;
        }

        //Change operation mode
        public void StartOperatingModeChange(byte mode)
        {
            // Same idle rule as the other Start methods; outside idle the result is 3 at once.
            if (this.UsedDevice.CurrentState == 4)
            {
                OperatingModeChangeByte = mode;

                this.UsedDevice.CurrentState = 26;
            }
            else
                this.UsedDevice.OperatingModeChangeCompleted = 3; //timeout
        }

        public void WriteOperatingMode()
        {
            // Twelve-byte payload under 0xEB00 with the same prefix pattern as the name write:
            // 0x0E, 0xF0 give 0xF00E, the wire form of the 0x1F00E mode message, and 0x08 equals
            // the eight bytes that follow, the first of which is the mode. Unlike the other writes
            // it has no older-firmware variant.
            byte[] DataBuff = new byte[] { 0x0E, 0xF0, 0x01, 0x08, this.OperatingModeChangeByte, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
            this.UsedDevice.ReceivedAck = 0;
            SendQuickLinkData(DataBuff, 0x00, 0xEB00);
            this.UsedDevice.TimeOutCounter = 4;
        }
        
        //Misc
        void UpdateSendMask()
        {
            // Clears the lowest set bit of SendDataFrameMask, the same bit SendRawDataBlock
            // picked, so the next call sends the following block; e.g. 0xC becomes 0x8.
            // Subtracting a bit that is known to be set clears it without touching any other bit.
            if (this.UsedDevice.SendDataFrameMask > 0)
            {
                for (int cnt = 0; cnt < 32; cnt += 1)
                {
                    UInt32 temp;
                    if (cnt == 0)
                        temp = 0x00000001;
                    else
                        temp = 1u << cnt;
                    if ((this.UsedDevice.SendDataFrameMask & temp) == temp)
                    {
                        this.UsedDevice.SendDataFrameMask -= temp;
                        break;
                    }
                }
            }
        }

        //Generate rawdata
        void GenerateExpertModularFunctionDump()
        {
            
            // Bank 1
            this.UsedDevice.RawDataDump[0] = (byte)((this.UsedDevice.DataDump_Bank1BatteryType >> 8) & 0xFF);
            // Writes the decoded fields back big-endian, high byte first, at the offsets the ID
            // 2596 function-dump parser reads, overwriting RawDataDump in place; bytes outside
            // these offsets keep the values read from the device. RawDataDump must already hold
            // the read dump, which StartFunctionDumpWrite checks.
            this.UsedDevice.RawDataDump[1] = (byte)((this.UsedDevice.DataDump_Bank1BatteryType) & 0xFF);
            this.UsedDevice.RawDataDump[2] = (byte)((this.UsedDevice.DataDump_Bank1Capacity >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[3] = (byte)((this.UsedDevice.DataDump_Bank1Capacity) & 0xFF);
            this.UsedDevice.RawDataDump[4] = (byte)((this.UsedDevice.DataDump_Bank1NominalDischargeRate >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[5] = (byte)((this.UsedDevice.DataDump_Bank1NominalDischargeRate) & 0xFF);
            this.UsedDevice.RawDataDump[6] = (byte)((this.UsedDevice.DataDump_Bank1NominalTemperature >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[7] = (byte)((this.UsedDevice.DataDump_Bank1NominalTemperature) & 0xFF);
            this.UsedDevice.RawDataDump[8] = (byte)((this.UsedDevice.DataDump_Bank1PeukertExponent >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[9] = (byte)((this.UsedDevice.DataDump_Bank1PeukertExponent) & 0xFF);
            // Offsets 10 and 11 are skipped here as in the parser and keep the device's bytes.
            this.UsedDevice.RawDataDump[12] = (byte)((this.UsedDevice.DataDump_Bank1AverageTemperature >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[13] = (byte)((this.UsedDevice.DataDump_Bank1AverageTemperature) & 0xFF);
            this.UsedDevice.RawDataDump[14] = (byte)((this.UsedDevice.DataDump_Bank1Name >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[15] = (byte)((this.UsedDevice.DataDump_Bank1Name) & 0xFF);

            // Bank 2
            this.UsedDevice.RawDataDump[20] = (byte)((this.UsedDevice.DataDump_Bank2InputFunction >> 8) & 0xFF);
            // Bank 2 group starts at offset 20; bytes 16 to 19 stay as read.
            this.UsedDevice.RawDataDump[21] = (byte)((this.UsedDevice.DataDump_Bank2InputFunction) & 0xFF);
            this.UsedDevice.RawDataDump[22] = (byte)((this.UsedDevice.DataDump_Bank2BatteryType >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[23] = (byte)((this.UsedDevice.DataDump_Bank2BatteryType) & 0xFF);
            this.UsedDevice.RawDataDump[24] = (byte)((this.UsedDevice.DataDump_Bank2Name >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[25] = (byte)((this.UsedDevice.DataDump_Bank2Name) & 0xFF);

            // Bank 3
            this.UsedDevice.RawDataDump[40] = (byte)((this.UsedDevice.DataDump_Bank3InputFunction >> 8) & 0xFF);
            // Bank 3 group at 40; bytes 26 to 39 stay as read.
            this.UsedDevice.RawDataDump[41] = (byte)((this.UsedDevice.DataDump_Bank3InputFunction) & 0xFF);
            this.UsedDevice.RawDataDump[42] = (byte)((this.UsedDevice.DataDump_Bank3BatteryType >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[43] = (byte)((this.UsedDevice.DataDump_Bank3BatteryType) & 0xFF);
            this.UsedDevice.RawDataDump[44] = (byte)((this.UsedDevice.DataDump_Bank3Name >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[45] = (byte)((this.UsedDevice.DataDump_Bank3Name) & 0xFF);

            // Function
            this.UsedDevice.RawDataDump[60] = (byte)((this.UsedDevice.DataDump_TimeRemainingAverageFilter >> 8) & 0xFF);
            // Function settings from offset 60.
            this.UsedDevice.RawDataDump[61] = (byte)((this.UsedDevice.DataDump_TimeRemainingAverageFilter) & 0xFF);
            this.UsedDevice.RawDataDump[62] = (byte)((this.UsedDevice.DataDump_EnableMaintenaceHourCount >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[63] = (byte)((this.UsedDevice.DataDump_EnableMaintenaceHourCount) & 0xFF);
            this.UsedDevice.RawDataDump[64] = (byte)((this.UsedDevice.DataDump_MaintenaceInterval >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[65] = (byte)((this.UsedDevice.DataDump_MaintenaceInterval) & 0xFF);

            // Alarm 1
            this.UsedDevice.RawDataDump[80] = (byte)((this.UsedDevice.DataDump_Alarm1Type >> 8) & 0xFF);
            // The four alarm groups are 20 bytes apart (80, 100, 120, 140), each with its contact
            // word at +14 and the word at +12 left as read.
            this.UsedDevice.RawDataDump[81] = (byte)((this.UsedDevice.DataDump_Alarm1Type) & 0xFF);
            this.UsedDevice.RawDataDump[82] = (byte)((this.UsedDevice.DataDump_Alarm1OnValue >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[83] = (byte)((this.UsedDevice.DataDump_Alarm1OnValue) & 0xFF);
            this.UsedDevice.RawDataDump[84] = (byte)((this.UsedDevice.DataDump_Alarm1OffValue >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[85] = (byte)((this.UsedDevice.DataDump_Alarm1OffValue) & 0xFF);
            this.UsedDevice.RawDataDump[86] = (byte)((this.UsedDevice.DataDump_Alarm1OnDelay >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[87] = (byte)((this.UsedDevice.DataDump_Alarm1OnDelay) & 0xFF);
            this.UsedDevice.RawDataDump[88] = (byte)((this.UsedDevice.DataDump_Alarm1OffDelay >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[89] = (byte)((this.UsedDevice.DataDump_Alarm1OffDelay) & 0xFF);
            this.UsedDevice.RawDataDump[90] = (byte)((this.UsedDevice.DataDump_Alarm1Warning >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[91] = (byte)((this.UsedDevice.DataDump_Alarm1Warning) & 0xFF);
            this.UsedDevice.RawDataDump[94] = (byte)((this.UsedDevice.DataDump_Alarm1Contact >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[95] = (byte)((this.UsedDevice.DataDump_Alarm1Contact) & 0xFF);

            // Alarm 2
            this.UsedDevice.RawDataDump[100] = (byte)((this.UsedDevice.DataDump_Alarm2Type >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[101] = (byte)((this.UsedDevice.DataDump_Alarm2Type) & 0xFF);
            this.UsedDevice.RawDataDump[102] = (byte)((this.UsedDevice.DataDump_Alarm2OnValue >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[103] = (byte)((this.UsedDevice.DataDump_Alarm2OnValue) & 0xFF);
            this.UsedDevice.RawDataDump[104] = (byte)((this.UsedDevice.DataDump_Alarm2OffValue >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[105] = (byte)((this.UsedDevice.DataDump_Alarm2OffValue) & 0xFF);
            this.UsedDevice.RawDataDump[106] = (byte)((this.UsedDevice.DataDump_Alarm2OnDelay >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[107] = (byte)((this.UsedDevice.DataDump_Alarm2OnDelay) & 0xFF);
            this.UsedDevice.RawDataDump[108] = (byte)((this.UsedDevice.DataDump_Alarm2OffDelay >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[109] = (byte)((this.UsedDevice.DataDump_Alarm2OffDelay) & 0xFF);
            this.UsedDevice.RawDataDump[110] = (byte)((this.UsedDevice.DataDump_Alarm2Warning >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[111] = (byte)((this.UsedDevice.DataDump_Alarm2Warning) & 0xFF);
            this.UsedDevice.RawDataDump[114] = (byte)((this.UsedDevice.DataDump_Alarm2Contact >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[115] = (byte)((this.UsedDevice.DataDump_Alarm2Contact) & 0xFF);

            // Alarm 3
            this.UsedDevice.RawDataDump[120] = (byte)((this.UsedDevice.DataDump_Alarm3Type >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[121] = (byte)((this.UsedDevice.DataDump_Alarm3Type) & 0xFF);
            this.UsedDevice.RawDataDump[122] = (byte)((this.UsedDevice.DataDump_Alarm3OnValue >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[123] = (byte)((this.UsedDevice.DataDump_Alarm3OnValue) & 0xFF);
            this.UsedDevice.RawDataDump[124] = (byte)((this.UsedDevice.DataDump_Alarm3OffValue >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[125] = (byte)((this.UsedDevice.DataDump_Alarm3OffValue) & 0xFF);
            this.UsedDevice.RawDataDump[126] = (byte)((this.UsedDevice.DataDump_Alarm3OnDelay >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[127] = (byte)((this.UsedDevice.DataDump_Alarm3OnDelay) & 0xFF);
            this.UsedDevice.RawDataDump[128] = (byte)((this.UsedDevice.DataDump_Alarm3OffDelay >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[129] = (byte)((this.UsedDevice.DataDump_Alarm3OffDelay) & 0xFF);
            this.UsedDevice.RawDataDump[130] = (byte)((this.UsedDevice.DataDump_Alarm3Warning >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[131] = (byte)((this.UsedDevice.DataDump_Alarm3Warning) & 0xFF);
            this.UsedDevice.RawDataDump[134] = (byte)((this.UsedDevice.DataDump_Alarm3Contact >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[135] = (byte)((this.UsedDevice.DataDump_Alarm3Contact) & 0xFF);

            // Alarm 4
            this.UsedDevice.RawDataDump[140] = (byte)((this.UsedDevice.DataDump_Alarm4Type >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[141] = (byte)((this.UsedDevice.DataDump_Alarm4Type) & 0xFF);
            this.UsedDevice.RawDataDump[142] = (byte)((this.UsedDevice.DataDump_Alarm4OnValue >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[143] = (byte)((this.UsedDevice.DataDump_Alarm4OnValue) & 0xFF);
            this.UsedDevice.RawDataDump[144] = (byte)((this.UsedDevice.DataDump_Alarm4OffValue >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[145] = (byte)((this.UsedDevice.DataDump_Alarm4OffValue) & 0xFF);
            this.UsedDevice.RawDataDump[146] = (byte)((this.UsedDevice.DataDump_Alarm4OnDelay >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[147] = (byte)((this.UsedDevice.DataDump_Alarm4OnDelay) & 0xFF);
            this.UsedDevice.RawDataDump[148] = (byte)((this.UsedDevice.DataDump_Alarm4OffDelay >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[149] = (byte)((this.UsedDevice.DataDump_Alarm4OffDelay) & 0xFF);
            this.UsedDevice.RawDataDump[150] = (byte)((this.UsedDevice.DataDump_Alarm4Warning >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[151] = (byte)((this.UsedDevice.DataDump_Alarm4Warning) & 0xFF);
            this.UsedDevice.RawDataDump[154] = (byte)((this.UsedDevice.DataDump_Alarm4Contact >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[155] = (byte)((this.UsedDevice.DataDump_Alarm4Contact) & 0xFF);

            // Display
            this.UsedDevice.RawDataDump[160] = (byte)((this.UsedDevice.DataDump_ShowVoltage >> 8) & 0xFF);
            // Display settings from 160; offsets 172 and 173 are skipped.
            this.UsedDevice.RawDataDump[161] = (byte)((this.UsedDevice.DataDump_ShowVoltage) & 0xFF);
            this.UsedDevice.RawDataDump[162] = (byte)((this.UsedDevice.DataDump_ShowCurrent >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[163] = (byte)((this.UsedDevice.DataDump_ShowCurrent) & 0xFF);
            this.UsedDevice.RawDataDump[164] = (byte)((this.UsedDevice.DataDump_ShowPower >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[165] = (byte)((this.UsedDevice.DataDump_ShowPower) & 0xFF);
            this.UsedDevice.RawDataDump[166] = (byte)((this.UsedDevice.DataDump_ShowAmpHours >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[167] = (byte)((this.UsedDevice.DataDump_ShowAmpHours) & 0xFF);
            this.UsedDevice.RawDataDump[168] = (byte)((this.UsedDevice.DataDump_ShowTimeRemaining >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[169] = (byte)((this.UsedDevice.DataDump_ShowTimeRemaining) & 0xFF);
            this.UsedDevice.RawDataDump[170] = (byte)((this.UsedDevice.DataDump_ShowTemperature >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[171] = (byte)((this.UsedDevice.DataDump_ShowTemperature) & 0xFF);
            this.UsedDevice.RawDataDump[174] = (byte)((this.UsedDevice.DataDump_ShowBank2Voltage >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[175] = (byte)((this.UsedDevice.DataDump_ShowBank2Voltage) & 0xFF);
            this.UsedDevice.RawDataDump[176] = (byte)((this.UsedDevice.DataDump_ShowBank3Voltage >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[177] = (byte)((this.UsedDevice.DataDump_ShowBank3Voltage) & 0xFF);
            this.UsedDevice.RawDataDump[178] = (byte)((this.UsedDevice.DataDump_AutoHideParameter >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[179] = (byte)((this.UsedDevice.DataDump_AutoHideParameter) & 0xFF);
            this.UsedDevice.RawDataDump[180] = (byte)((this.UsedDevice.DataDump_BacklightTimer >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[181] = (byte)((this.UsedDevice.DataDump_BacklightTimer) & 0xFF);
            this.UsedDevice.RawDataDump[182] = (byte)((this.UsedDevice.DataDump_BacklightAutoOn >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[183] = (byte)((this.UsedDevice.DataDump_BacklightAutoOn) & 0xFF);
            this.UsedDevice.RawDataDump[184] = (byte)((this.UsedDevice.DataDump_AlarmContactPolarity >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[185] = (byte)((this.UsedDevice.DataDump_AlarmContactPolarity) & 0xFF);
            this.UsedDevice.RawDataDump[186] = (byte)((this.UsedDevice.DataDump_TemperatureUnits >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[187] = (byte)((this.UsedDevice.DataDump_TemperatureUnits) & 0xFF);

            // AutoSync
            this.UsedDevice.RawDataDump[200] = (byte)((this.UsedDevice.DataDump_AutoSyncMode >> 8) & 0xFF);
            // Auto-sync settings from 200.
            this.UsedDevice.RawDataDump[201] = (byte)((this.UsedDevice.DataDump_AutoSyncMode) & 0xFF);
            this.UsedDevice.RawDataDump[202] = (byte)((this.UsedDevice.DataDump_AutoSyncVoltage >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[203] = (byte)((this.UsedDevice.DataDump_AutoSyncVoltage) & 0xFF);
            this.UsedDevice.RawDataDump[204] = (byte)((this.UsedDevice.DataDump_AutoSyncCurrent >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[205] = (byte)((this.UsedDevice.DataDump_AutoSyncCurrent) & 0xFF);
            this.UsedDevice.RawDataDump[206] = (byte)((this.UsedDevice.DataDump_AutoSyncTime >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[207] = (byte)((this.UsedDevice.DataDump_AutoSyncTime) & 0xFF);
            this.UsedDevice.RawDataDump[208] = (byte)((this.UsedDevice.DataDump_AutoSyncSensitivity >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[209] = (byte)((this.UsedDevice.DataDump_AutoSyncSensitivity) & 0xFF);

            // Bank Series cell
            this.UsedDevice.RawDataDump[212] = (byte)((this.UsedDevice.DataDump_Bank1SeriesCellCount >> 8) & 0xFF);
            // Series cell counts at 212 to 217 and the averaging filter at 222 and 223 complete
            // the 224 bytes the parser reads; bytes 224 to 255 are sent back unchanged.
            this.UsedDevice.RawDataDump[213] = (byte)((this.UsedDevice.DataDump_Bank1SeriesCellCount) & 0xFF);
            this.UsedDevice.RawDataDump[214] = (byte)((this.UsedDevice.DataDump_Bank2SeriesCellCount >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[215] = (byte)((this.UsedDevice.DataDump_Bank2SeriesCellCount) & 0xFF);
            this.UsedDevice.RawDataDump[216] = (byte)((this.UsedDevice.DataDump_Bank3SeriesCellCount >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[217] = (byte)((this.UsedDevice.DataDump_Bank3SeriesCellCount) & 0xFF);
            this.UsedDevice.RawDataDump[222] = (byte)((this.UsedDevice.DataDump_TemperatureAveragingFilter >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[223] = (byte)((this.UsedDevice.DataDump_TemperatureAveragingFilter) & 0xFF);
        }

        /// <summary>
        /// Writes the edited fields for device IDs 536, 537, 544 and 545 back into RawDataDump
        /// little-endian, low byte first, mirroring the parser's offsets and 64-byte bank stride.
        /// Untouched bytes keep the values read from the device, and StartFunctionDumpWrite has
        /// ensured 256 bytes, more than the highest offset 203.
        /// </summary>
        void GenerateSoltatec2FunctionDump()
        {
            // Bank 1
            this.UsedDevice.RawDataDump[0] = (byte)((this.UsedDevice.DataDump_Bank1BatteryType) & 0xFF);
            this.UsedDevice.RawDataDump[1] = (byte)((this.UsedDevice.DataDump_Bank1BatteryType >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[2] = (byte)((this.UsedDevice.DataDump_Bank1ChargingVoltage) & 0xFF);
            this.UsedDevice.RawDataDump[3] = (byte)((this.UsedDevice.DataDump_Bank1ChargingVoltage >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[4] = (byte)((this.UsedDevice.DataDump_Bank1FloatVoltage) & 0xFF);
            this.UsedDevice.RawDataDump[5] = (byte)((this.UsedDevice.DataDump_Bank1FloatVoltage >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[6] = (byte)((this.UsedDevice.DataDump_Bank1MaxChargeCurrent) & 0xFF);
            this.UsedDevice.RawDataDump[7] = (byte)((this.UsedDevice.DataDump_Bank1MaxChargeCurrent >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[8] = (byte)((this.UsedDevice.DataDump_Bank1ExitCurrent) & 0xFF);
            this.UsedDevice.RawDataDump[9] = (byte)((this.UsedDevice.DataDump_Bank1ExitCurrent >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[10] = (byte)((this.UsedDevice.DataDump_Bank1RestartVoltage) & 0xFF);
            this.UsedDevice.RawDataDump[11] = (byte)((this.UsedDevice.DataDump_Bank1RestartVoltage >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[12] = (byte)((this.UsedDevice.DataDump_Bank1FloatEnable) & 0xFF);
            this.UsedDevice.RawDataDump[13] = (byte)((this.UsedDevice.DataDump_Bank1FloatEnable >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[14] = (byte)((this.UsedDevice.DataDump_Bank1TemperatureCompensation) & 0xFF);
            this.UsedDevice.RawDataDump[15] = (byte)((this.UsedDevice.DataDump_Bank1TemperatureCompensation >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[20] = (byte)((this.UsedDevice.DataDump_Bank1Name) & 0xFF);
            this.UsedDevice.RawDataDump[21] = (byte)((this.UsedDevice.DataDump_Bank1Name >> 8) & 0xFF);

            // Bank 2
            this.UsedDevice.RawDataDump[64] = (byte)((this.UsedDevice.DataDump_Bank2BatteryType) & 0xFF);
            // Bank 2 at 64, same pattern as bank 1.
            this.UsedDevice.RawDataDump[65] = (byte)((this.UsedDevice.DataDump_Bank2BatteryType >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[66] = (byte)((this.UsedDevice.DataDump_Bank2ChargingVoltage) & 0xFF);
            this.UsedDevice.RawDataDump[67] = (byte)((this.UsedDevice.DataDump_Bank2ChargingVoltage >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[68] = (byte)((this.UsedDevice.DataDump_Bank2FloatVoltage) & 0xFF);
            this.UsedDevice.RawDataDump[69] = (byte)((this.UsedDevice.DataDump_Bank2FloatVoltage >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[70] = (byte)((this.UsedDevice.DataDump_Bank2MaxChargeCurrent) & 0xFF);
            this.UsedDevice.RawDataDump[71] = (byte)((this.UsedDevice.DataDump_Bank2MaxChargeCurrent >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[72] = (byte)((this.UsedDevice.DataDump_Bank2ExitCurrent) & 0xFF);
            this.UsedDevice.RawDataDump[73] = (byte)((this.UsedDevice.DataDump_Bank2ExitCurrent >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[74] = (byte)((this.UsedDevice.DataDump_Bank2RestartVoltage) & 0xFF);
            this.UsedDevice.RawDataDump[75] = (byte)((this.UsedDevice.DataDump_Bank2RestartVoltage >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[76] = (byte)((this.UsedDevice.DataDump_Bank2FloatEnable) & 0xFF);
            this.UsedDevice.RawDataDump[77] = (byte)((this.UsedDevice.DataDump_Bank2FloatEnable >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[78] = (byte)((this.UsedDevice.DataDump_Bank2TemperatureCompensation) & 0xFF);
            this.UsedDevice.RawDataDump[79] = (byte)((this.UsedDevice.DataDump_Bank2TemperatureCompensation >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[84] = (byte)((this.UsedDevice.DataDump_Bank2Name) & 0xFF);
            this.UsedDevice.RawDataDump[85] = (byte)((this.UsedDevice.DataDump_Bank2Name >> 8) & 0xFF);

            // Bank 3
            this.UsedDevice.RawDataDump[128] = (byte)((this.UsedDevice.DataDump_Bank3BatteryType) & 0xFF);
            // Bank 3 at 128, same pattern again.
            this.UsedDevice.RawDataDump[129] = (byte)((this.UsedDevice.DataDump_Bank3BatteryType >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[130] = (byte)((this.UsedDevice.DataDump_Bank3ChargingVoltage) & 0xFF);
            this.UsedDevice.RawDataDump[131] = (byte)((this.UsedDevice.DataDump_Bank3ChargingVoltage >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[132] = (byte)((this.UsedDevice.DataDump_Bank3FloatVoltage) & 0xFF);
            this.UsedDevice.RawDataDump[133] = (byte)((this.UsedDevice.DataDump_Bank3FloatVoltage >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[134] = (byte)((this.UsedDevice.DataDump_Bank3MaxChargeCurrent) & 0xFF);
            this.UsedDevice.RawDataDump[135] = (byte)((this.UsedDevice.DataDump_Bank3MaxChargeCurrent >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[136] = (byte)((this.UsedDevice.DataDump_Bank3ExitCurrent) & 0xFF);
            this.UsedDevice.RawDataDump[137] = (byte)((this.UsedDevice.DataDump_Bank3ExitCurrent >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[138] = (byte)((this.UsedDevice.DataDump_Bank3RestartVoltage) & 0xFF);
            this.UsedDevice.RawDataDump[139] = (byte)((this.UsedDevice.DataDump_Bank3RestartVoltage >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[140] = (byte)((this.UsedDevice.DataDump_Bank3FloatEnable) & 0xFF);
            this.UsedDevice.RawDataDump[141] = (byte)((this.UsedDevice.DataDump_Bank3FloatEnable >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[142] = (byte)((this.UsedDevice.DataDump_Bank3TemperatureCompensation) & 0xFF);
            this.UsedDevice.RawDataDump[143] = (byte)((this.UsedDevice.DataDump_Bank3TemperatureCompensation >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[148] = (byte)((this.UsedDevice.DataDump_Bank3Name) & 0xFF);
            this.UsedDevice.RawDataDump[149] = (byte)((this.UsedDevice.DataDump_Bank3Name >> 8) & 0xFF);

            // Power supply
            this.UsedDevice.RawDataDump[192] = (byte)((this.UsedDevice.DataDump_PowerSupplyVoltage) & 0xFF);
            // Power supply at 192 to 197 and system polarity at 202 and 203.
            this.UsedDevice.RawDataDump[193] = (byte)((this.UsedDevice.DataDump_PowerSupplyVoltage >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[194] = (byte)((this.UsedDevice.DataDump_PowerSupplyCurrent) & 0xFF);
            this.UsedDevice.RawDataDump[195] = (byte)((this.UsedDevice.DataDump_PowerSupplyCurrent >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[196] = (byte)((this.UsedDevice.DataDump_PowerSupplyEnable) & 0xFF);
            this.UsedDevice.RawDataDump[197] = (byte)((this.UsedDevice.DataDump_PowerSupplyEnable >> 8) & 0xFF);

            // System
            this.UsedDevice.RawDataDump[202] = (byte)((this.UsedDevice.DataDump_SystemRemoteSwitchPolarity) & 0xFF);
            this.UsedDevice.RawDataDump[203] = (byte)((this.UsedDevice.DataDump_SystemRemoteSwitchPolarity >> 8) & 0xFF);
        }

        /// <summary>
        /// Little-endian counterpart of the parser for device IDs 796 and 798, writing each field
        /// back at the offset it was read from; StartFunctionDumpWrite ensures 192 bytes, above the
        /// highest offset 175.
        /// </summary>
        void GenerateSoltatecDCFunctionDump()
        {
            // BMS Input
            this.UsedDevice.RawDataDump[0] = (byte)((this.UsedDevice.DataDump_BMSInputFunction) & 0xFF);
            this.UsedDevice.RawDataDump[1] = (byte)((this.UsedDevice.DataDump_BMSInputFunction >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[2] = (byte)((this.UsedDevice.DataDump_BMSInputOnDelay) & 0xFF);
            this.UsedDevice.RawDataDump[3] = (byte)((this.UsedDevice.DataDump_BMSInputOnDelay >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[4] = (byte)((this.UsedDevice.DataDump_BMSInputOffDelay) & 0xFF);
            this.UsedDevice.RawDataDump[5] = (byte)((this.UsedDevice.DataDump_BMSInputOffDelay >> 8) & 0xFF);

            // StatusOutput
            this.UsedDevice.RawDataDump[14] = (byte)((this.UsedDevice.DataDump_StatusOutputFunction) & 0xFF);
            this.UsedDevice.RawDataDump[15] = (byte)((this.UsedDevice.DataDump_StatusOutputFunction >> 8) & 0xFF);

            // Output
            this.UsedDevice.RawDataDump[28] = (byte)((this.UsedDevice.DataDump_OutputID) & 0xFF);
            this.UsedDevice.RawDataDump[29] = (byte)((this.UsedDevice.DataDump_OutputID >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[30] = (byte)((this.UsedDevice.DataDump_OutputName) & 0xFF);
            this.UsedDevice.RawDataDump[31] = (byte)((this.UsedDevice.DataDump_OutputName >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[32] = (byte)((this.UsedDevice.DataDump_StartVoltage) & 0xFF);
            this.UsedDevice.RawDataDump[33] = (byte)((this.UsedDevice.DataDump_StartVoltage >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[34] = (byte)((this.UsedDevice.DataDump_StartDelay) & 0xFF);
            this.UsedDevice.RawDataDump[35] = (byte)((this.UsedDevice.DataDump_StartDelay >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[36] = (byte)((this.UsedDevice.DataDump_StopVoltageSlow) & 0xFF);
            this.UsedDevice.RawDataDump[37] = (byte)((this.UsedDevice.DataDump_StopVoltageSlow >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[38] = (byte)((this.UsedDevice.DataDump_StopDelaySlow) & 0xFF);
            this.UsedDevice.RawDataDump[39] = (byte)((this.UsedDevice.DataDump_StopDelaySlow >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[40] = (byte)((this.UsedDevice.DataDump_StopVoltageFast) & 0xFF);
            this.UsedDevice.RawDataDump[41] = (byte)((this.UsedDevice.DataDump_StopVoltageFast >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[42] = (byte)((this.UsedDevice.DataDump_StopDelayFast) & 0xFF);
            this.UsedDevice.RawDataDump[43] = (byte)((this.UsedDevice.DataDump_StopDelayFast >> 8) & 0xFF);

            // Charge Process
            this.UsedDevice.RawDataDump[54] = (byte)((this.UsedDevice.DataDump_ChargeProgram) & 0xFF);
            // Charge program selector at 54 and 55, then charge current and battery temperature;
            // the parser reads the same offsets, only listed in a different order.
            this.UsedDevice.RawDataDump[55] = (byte)((this.UsedDevice.DataDump_ChargeProgram >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[56] = (byte)((this.UsedDevice.DataDump_MaxChargeCurrent) & 0xFF);
            this.UsedDevice.RawDataDump[57] = (byte)((this.UsedDevice.DataDump_MaxChargeCurrent >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[60] = (byte)((this.UsedDevice.DataDump_BatteryTemperature) & 0xFF);
            this.UsedDevice.RawDataDump[61] = (byte)((this.UsedDevice.DataDump_BatteryTemperature >> 8) & 0xFF);

            // Program 1
            this.UsedDevice.RawDataDump[64] = (byte)((this.UsedDevice.DataDump_Program1BatteryType) & 0xFF);
            // Programs 1 to 4 follow at a 32-byte stride: 64, 96, 128 and 160.
            this.UsedDevice.RawDataDump[65] = (byte)((this.UsedDevice.DataDump_Program1BatteryType >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[70] = (byte)((this.UsedDevice.DataDump_Program1BulkAbsorptionVoltage) & 0xFF);
            this.UsedDevice.RawDataDump[71] = (byte)((this.UsedDevice.DataDump_Program1BulkAbsorptionVoltage >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[72] = (byte)((this.UsedDevice.DataDump_Program1FloatVoltage) & 0xFF);
            this.UsedDevice.RawDataDump[73] = (byte)((this.UsedDevice.DataDump_Program1FloatVoltage >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[78] = (byte)((this.UsedDevice.DataDump_Program1ExitCurrent) & 0xFF);
            this.UsedDevice.RawDataDump[79] = (byte)((this.UsedDevice.DataDump_Program1ExitCurrent >> 8) & 0xFF);

            // Program 2
            this.UsedDevice.RawDataDump[96] = (byte)((this.UsedDevice.DataDump_Program2BatteryType) & 0xFF);
            this.UsedDevice.RawDataDump[97] = (byte)((this.UsedDevice.DataDump_Program2BatteryType >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[102] = (byte)((this.UsedDevice.DataDump_Program2BulkAbsorptionVoltage) & 0xFF);
            this.UsedDevice.RawDataDump[103] = (byte)((this.UsedDevice.DataDump_Program2BulkAbsorptionVoltage >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[104] = (byte)((this.UsedDevice.DataDump_Program2FloatVoltage) & 0xFF);
            this.UsedDevice.RawDataDump[105] = (byte)((this.UsedDevice.DataDump_Program2FloatVoltage >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[110] = (byte)((this.UsedDevice.DataDump_Program2ExitCurrent) & 0xFF);
            this.UsedDevice.RawDataDump[111] = (byte)((this.UsedDevice.DataDump_Program2ExitCurrent >> 8) & 0xFF);

            // Program 3
            this.UsedDevice.RawDataDump[128] = (byte)((this.UsedDevice.DataDump_Program3BatteryType) & 0xFF);
            this.UsedDevice.RawDataDump[129] = (byte)((this.UsedDevice.DataDump_Program3BatteryType >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[134] = (byte)((this.UsedDevice.DataDump_Program3BulkAbsorptionVoltage) & 0xFF);
            this.UsedDevice.RawDataDump[135] = (byte)((this.UsedDevice.DataDump_Program3BulkAbsorptionVoltage >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[136] = (byte)((this.UsedDevice.DataDump_Program3FloatVoltage) & 0xFF);
            this.UsedDevice.RawDataDump[137] = (byte)((this.UsedDevice.DataDump_Program3FloatVoltage >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[142] = (byte)((this.UsedDevice.DataDump_Program3ExitCurrent) & 0xFF);
            this.UsedDevice.RawDataDump[143] = (byte)((this.UsedDevice.DataDump_Program3ExitCurrent >> 8) & 0xFF);

            // Program 4
            this.UsedDevice.RawDataDump[160] = (byte)((this.UsedDevice.DataDump_Program4BatteryType) & 0xFF);
            this.UsedDevice.RawDataDump[161] = (byte)((this.UsedDevice.DataDump_Program4BatteryType >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[166] = (byte)((this.UsedDevice.DataDump_Program4BulkAbsorptionVoltage) & 0xFF);
            this.UsedDevice.RawDataDump[167] = (byte)((this.UsedDevice.DataDump_Program4BulkAbsorptionVoltage >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[168] = (byte)((this.UsedDevice.DataDump_Program4FloatVoltage) & 0xFF);
            this.UsedDevice.RawDataDump[169] = (byte)((this.UsedDevice.DataDump_Program4FloatVoltage >> 8) & 0xFF);
            this.UsedDevice.RawDataDump[174] = (byte)((this.UsedDevice.DataDump_Program4ExitCurrent) & 0xFF);
            this.UsedDevice.RawDataDump[175] = (byte)((this.UsedDevice.DataDump_Program4ExitCurrent >> 8) & 0xFF);
        }
        /// <summary>
        /// Lowercase hex, two characters per byte with no separators, e.g. {0x0A, 0xFF} gives
        /// "0aff"; used for the NAME bytes stored in the XML file. A null array throws when its
        /// Length is read.
        /// </summary>
        public static string ByteArrayToString(byte[] ba)
        {
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString();
        }
        /// <summary>
        /// Resets the alarm threshold fields of UsedDevice to fixed values, giving each of the four
        /// alarms the same set; nothing is sent to the device and no dump bytes are changed here.
        /// </summary>
        public void SetAlarmsToDefault()
        {
            // Each condition has an on value and an off value; alarm 1's set below is repeated
            // unchanged for alarms 2, 3 and 4.
            this.UsedDevice.Alarm1VLowBank1OnValue = 35;
            this.UsedDevice.Alarm1VLowBank1OffValue = 40;
            this.UsedDevice.Alarm1VHighBank1OnValue = 90;
            this.UsedDevice.Alarm1VHighBank1OffValue = 85;
            this.UsedDevice.Alarm1SOCLowOnValue = 40;
            this.UsedDevice.Alarm1SOCLowOffValue = 80;
            this.UsedDevice.Alarm1TimeLowOnValue = 29;
            this.UsedDevice.Alarm1TimeLowOffValue = 59;
            this.UsedDevice.Alarm1IChargeOnValue = 90;
            this.UsedDevice.Alarm1IChargeOffValue = 80;
            this.UsedDevice.Alarm1IDischOnValue = 90;
            this.UsedDevice.Alarm1IDischOffValue = 80;
            this.UsedDevice.Alarm1TLowOnValue = 20;
            this.UsedDevice.Alarm1TLowOffValue = 21;
            this.UsedDevice.Alarm1THighOnValue = 60;
            this.UsedDevice.Alarm1THighOffValue = 59;
            this.UsedDevice.Alarm1MidpntOnValue = 20;
            this.UsedDevice.Alarm1MidpntOffValue = 5;
            this.UsedDevice.Alarm1VLowBank2OnValue = 35;
            this.UsedDevice.Alarm1VLowBank2OffValue = 40;
            this.UsedDevice.Alarm1VHighBank2OnValue = 90;
            this.UsedDevice.Alarm1VHighBank2OffValue = 85;
            this.UsedDevice.Alarm1VLowBank3OnValue = 35;
            this.UsedDevice.Alarm1VLowBank3OffValue = 40;
            this.UsedDevice.Alarm1VHighBank3OnValue = 90;
            this.UsedDevice.Alarm1VHighBank3OffValue = 95;
            this.UsedDevice.Alarm2VLowBank1OnValue = 35;
            this.UsedDevice.Alarm2VLowBank1OffValue = 40;
            this.UsedDevice.Alarm2VHighBank1OnValue = 90;
            this.UsedDevice.Alarm2VHighBank1OffValue = 85;
            this.UsedDevice.Alarm2SOCLowOnValue = 40;
            this.UsedDevice.Alarm2SOCLowOffValue = 80;
            this.UsedDevice.Alarm2TimeLowOnValue = 29;
            this.UsedDevice.Alarm2TimeLowOffValue = 59;
            this.UsedDevice.Alarm2IChargeOnValue = 90;
            this.UsedDevice.Alarm2IChargeOffValue = 80;
            this.UsedDevice.Alarm2IDischOnValue = 90;
            this.UsedDevice.Alarm2IDischOffValue = 80;
            this.UsedDevice.Alarm2TLowOnValue = 20;
            this.UsedDevice.Alarm2TLowOffValue = 21;
            this.UsedDevice.Alarm2THighOnValue = 60;
            this.UsedDevice.Alarm2THighOffValue = 59;
            this.UsedDevice.Alarm2MidpntOnValue = 20;
            this.UsedDevice.Alarm2MidpntOffValue = 5;
            this.UsedDevice.Alarm2VLowBank2OnValue = 35;
            this.UsedDevice.Alarm2VLowBank2OffValue = 40;
            this.UsedDevice.Alarm2VHighBank2OnValue = 90;
            this.UsedDevice.Alarm2VHighBank2OffValue = 85;
            this.UsedDevice.Alarm2VLowBank3OnValue = 35;
            this.UsedDevice.Alarm2VLowBank3OffValue = 40;
            this.UsedDevice.Alarm2VHighBank3OnValue = 90;
            this.UsedDevice.Alarm2VHighBank3OffValue = 95;
            this.UsedDevice.Alarm3VLowBank1OnValue = 35;
            this.UsedDevice.Alarm3VLowBank1OffValue = 40;
            this.UsedDevice.Alarm3VHighBank1OnValue = 90;
            this.UsedDevice.Alarm3VHighBank1OffValue = 85;
            this.UsedDevice.Alarm3SOCLowOnValue = 40;
            this.UsedDevice.Alarm3SOCLowOffValue = 80;
            this.UsedDevice.Alarm3TimeLowOnValue = 29;
            this.UsedDevice.Alarm3TimeLowOffValue = 59;
            this.UsedDevice.Alarm3IChargeOnValue = 90;
            this.UsedDevice.Alarm3IChargeOffValue = 80;
            this.UsedDevice.Alarm3IDischOnValue = 90;
            this.UsedDevice.Alarm3IDischOffValue = 80;
            this.UsedDevice.Alarm3TLowOnValue = 20;
            this.UsedDevice.Alarm3TLowOffValue = 21;
            this.UsedDevice.Alarm3THighOnValue = 60;
            this.UsedDevice.Alarm3THighOffValue = 59;
            this.UsedDevice.Alarm3MidpntOnValue = 20;
            this.UsedDevice.Alarm3MidpntOffValue = 5;
            this.UsedDevice.Alarm3VLowBank2OnValue = 35;
            this.UsedDevice.Alarm3VLowBank2OffValue = 40;
            this.UsedDevice.Alarm3VHighBank2OnValue = 90;
            this.UsedDevice.Alarm3VHighBank2OffValue = 85;
            this.UsedDevice.Alarm3VLowBank3OnValue = 35;
            this.UsedDevice.Alarm3VLowBank3OffValue = 40;
            this.UsedDevice.Alarm3VHighBank3OnValue = 90;
            this.UsedDevice.Alarm3VHighBank3OffValue = 95;
            this.UsedDevice.Alarm4VLowBank1OnValue = 35;
            this.UsedDevice.Alarm4VLowBank1OffValue = 40;
            this.UsedDevice.Alarm4VHighBank1OnValue = 90;
            this.UsedDevice.Alarm4VHighBank1OffValue = 85;
            this.UsedDevice.Alarm4SOCLowOnValue = 40;
            this.UsedDevice.Alarm4SOCLowOffValue = 80;
            this.UsedDevice.Alarm4TimeLowOnValue = 29;
            this.UsedDevice.Alarm4TimeLowOffValue = 59;
            this.UsedDevice.Alarm4IChargeOnValue = 90;
            this.UsedDevice.Alarm4IChargeOffValue = 80;
            this.UsedDevice.Alarm4IDischOnValue = 90;
            this.UsedDevice.Alarm4IDischOffValue = 80;
            this.UsedDevice.Alarm4TLowOnValue = 20;
            this.UsedDevice.Alarm4TLowOffValue = 21;
            this.UsedDevice.Alarm4THighOnValue = 60;
            this.UsedDevice.Alarm4THighOffValue = 59;
            this.UsedDevice.Alarm4MidpntOnValue = 20;
            this.UsedDevice.Alarm4MidpntOffValue = 5;
            this.UsedDevice.Alarm4VLowBank2OnValue = 35;
            this.UsedDevice.Alarm4VLowBank2OffValue = 40;
            this.UsedDevice.Alarm4VHighBank2OnValue = 90;
            this.UsedDevice.Alarm4VHighBank2OffValue = 85;
            this.UsedDevice.Alarm4VLowBank3OnValue = 35;
            this.UsedDevice.Alarm4VLowBank3OffValue = 40;
            this.UsedDevice.Alarm4VHighBank3OnValue = 90;
            this.UsedDevice.Alarm4VHighBank3OffValue = 95;
        }
    }
}
