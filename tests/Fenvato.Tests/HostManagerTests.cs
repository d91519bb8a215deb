using System;
using System.Globalization;
using System.IO;
using System.Text;
using Fenvato.QueueManager.Host;
using Xunit;

namespace Fenvato.Tests
{
    /// <summary>
    /// HostManager's entries and parsers on the stand-in Galileo host.
    /// </summary>
    public class HostManagerTests
    {
        public HostManagerTests()
        {
            // The host file, the LogFile folder and the command log the first test reads are all
            // relative paths, so the working directory is pinned to the test binaries' folder
            // before anything is written.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory("LogFile");
            // Each construction overwrites the file, so host changes from an earlier test do not
            // carry over; Tau is a day offset from today, as the CheckTau test shows for OLD9TA at
            // -10.
            File.WriteAllText("GalileoHost.xml",
                "<GalileoHost><Pcc>7XQ1</Pcc>" +
                "<Pnr RecordLocator='JS4K2P' Pcc='7XQ1' Sine='JS' Customer='GLOBEX LTD' DiAccount='ACME01' DiQd='TOURDESK' Tau='-1'><Queue>7XQ1/5</Queue></Pnr>" +
                "<Pnr RecordLocator='OLD9TA' Pcc='7XQ1' Sine='OT' Tau='-10'><Queue>7XQ1/5</Queue></Pnr>" +
                "<Pnr RecordLocator='BA1UTK' Pcc='7XQ1' Carrier='BA' Departure='+1' Ticketed='N' />" +
                "<Pnr RecordLocator='LH2UTK' Pcc='7XQ1' Carrier='LH' Departure='+3' Ticketed='N' />" +
                "<Pnr RecordLocator='LH3LTR' Pcc='7XQ1' Carrier='LH' Departure='+9' Ticketed='N' /></GalileoHost>");
        }

        [Fact]
        public void Connect1GSignsInAndRecordLocatorsAreRead()
        {
            Assert.Equal("OK", HostManager.Connect1G());
            string sine;
            // Before any queue is opened there is no booking to read, so the reader returns its
            // own message instead of a locator.
            Assert.Equal("NO B.F.", HostManager.GetRLocByTeCommand(out sine));

            // Opening queue 5 of the PCC displays its first booking, whose Sine attribute comes
            // back through the out parameter.
            HostManager.SendCommand("Q/7XQ1/5");
            Assert.Equal("JS4K2P", HostManager.GetRLocByTeCommand(out sine));
            Assert.Equal("JS", sine);

            HostManager.SendCommand("I");
            Assert.Equal("OLD9TA", HostManager.GetRLocByTeCommand(out sine));
            HostManager.SendCommand("I");
            Assert.Equal("QUEUE EMPTY", HostManager.GetRLocByTeCommand(out sine));
            Assert.Contains("Q/7XQ1/5", TestSupport.ReadShared(Path.Combine("LogFile", "Log_HostCommands.txt")));

            // a later session finds Galileo Desktop signed on: its first line is a short PROCEED
            Assert.Equal("OK", HostManager.Connect1G());
        }

        [Fact]
        public void CustomerAndDocumentInvoiceFieldsAreRead()
        {
            HostManager.Connect1G();
            HostManager.SendCommand("Q/7XQ1/5");

            HostManager.SendCommand("*CI");
            // readCi returns the customer line as the host shows it, with the CUST- prefix.
            Assert.Equal("CUST-GLOBEX LTD", HostManager.readCi());
            HostManager.SendCommand("*DI");
            string dix;
            // With both flags false, the account line is returned and the X line goes to dix, each
            // keeping its display numbering.
            Assert.Equal("  1. AC ACCT-ACME01", HostManager.readDIAC_DIX(false, false, out dix));
            Assert.Equal("  2. X*QD-TOURDESK", dix);

            HostManager.SendCommand("I");
            HostManager.SendCommand("*DI");
            // OLD9TA has no DiAccount or DiQd attributes, so both results are empty strings rather
            // than null.
            Assert.Equal(string.Empty, HostManager.readDIAC_DIX(false, false, out dix));
            Assert.Equal(string.Empty, dix);
        }

        [Fact]
        public void CheckTauMovesATauWithinThePeriodToToday()
        {
            // The host shows dates as a two-digit day and an invariant three-letter month in upper
            // case.
            string today = DateTime.Now.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpper();
            HostManager.Connect1G();
            HostManager.SendCommand("Q/7XQ1/5");

            HostManager.SendCommand("*TD");
            // JS4K2P's Tau is one day back, inside the period, so checkTAU returns true and the
            // next display shows the date moved to today.
            Assert.True(HostManager.checkTAU());
            HostManager.SendCommand("*TD");
            Assert.EndsWith(today, HostManager.GetTeResponseLine(0));

            // ten days ago is outside the shipped TAUValue of 3 days
            HostManager.SendCommand("I");
            HostManager.SendCommand("*TD");
            // OLD9TA is ten days back, so checkTAU returns false and its date stays as it was.
            Assert.False(HostManager.checkTAU());
            HostManager.SendCommand("*TD");
            Assert.EndsWith(DateTime.Now.AddDays(-10).ToString("ddMMM", CultureInfo.InvariantCulture).ToUpper(), HostManager.GetTeResponseLine(0));
        }

        [Fact]
        public void CollectRlocCollectsTheListedRecordLocators()
        {
            HostManager.Connect1G();
            // The listing covers departures from today to five days on, so LH3LTR, departing in
            // nine days, is left out.
            HostManager.SendCommand("LD/7XQ1/UTK/" + DateTime.Now.ToString("ddMMM") + "*" + DateTime.Now.AddDays(5).ToString("ddMMM") + "-D");
            StringBuilder log = new StringBuilder();

            // For each listed booking CollectRloc appends the PCC, the locator and the given
            // queue, each followed by a comma.
            HostManager.CollectRloc("7XQ1", "20", log);

            Assert.Equal("7XQ1,BA1UTK,20,7XQ1,LH2UTK,20,", log.ToString());
        }
    }
}
