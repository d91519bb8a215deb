/*
 * Calls the static Validation rules directly: the category format, the repeat checks on DataTables
 * built here with the column names they use, and the start's repeat check on an XML file written
 * into the startup folder.
 */
using System.Data;
using System.IO;
using System.Windows.Forms;
using Fenvato.QueueManager.AppCode;
using Xunit;

namespace Fenvato.Tests
{
    /// <summary>
    /// The rules that the start-up checks and the Save buttons rest on.
    /// </summary>
    public class ValidationTests
    {
        [Fact]
        public void CategoryIsCFollowedByOneDigitOrTwoDigitsOrTwoLetters()
        {
            // The C may be lower case, as "c12" shows, and one letter ("CA"), a digit and a letter
            // ("C1A") or three digits ("C123") after it all fail.
            Assert.True(Validation.ValidateCategory("C1"));
            Assert.True(Validation.ValidateCategory("c12"));
            Assert.True(Validation.ValidateCategory("CAB"));
            Assert.False(Validation.ValidateCategory("C"));
            Assert.False(Validation.ValidateCategory("X1"));
            Assert.False(Validation.ValidateCategory("CA"));
            Assert.False(Validation.ValidateCategory("C1A"));
            Assert.False(Validation.ValidateCategory("C123"));
        }

        [Fact]
        public void RepeatedTasksAndMappingsAreFound()
        {
            DataTable tasks = new DataTable();
            foreach (string column in new[] { "FPCC", "FQueueN", "FCat", "addNote", "Notepad", "mappingFile" })
                tasks.Columns.Add(column);
            // Two rows with the same PCC and queue but different categories are not a repeat.
            tasks.Rows.Add("7XQ1", "5", "", "N", "", "AgentMapping");
            tasks.Rows.Add("7XQ1", "5", "C1", "N", "", "AgentMapping");
            Assert.False(Validation.IsDuplicateTaskMaint(tasks));
            // This row counts as a repeat of the first one, even though its PCC has a trailing
            // space and its note, notepad and mapping file all differ.
            tasks.Rows.Add("7XQ1 ", "5", "", "Y", "NOTE", "OtherMapping");
            Assert.True(Validation.IsDuplicateTaskMaint(tasks));

            DataTable mappings = new DataTable();
            foreach (string column in new[] { "PrefixAgentSine", "AgentSine", "AgentName", "DIAC", "CI", "DIX", "QueueNo", "Category", "DestPCC", "DestributedBy" })
                mappings.Columns.Add(column);
            // A SINE row for JS and a NAME row whose name is JS, both on queue 10, are not a
            // repeat, and neither are the sines JS and JT.
            mappings.Rows.Add("0", "JS", "", "", "", "", "10", "", "7XQ1", "SINE");
            mappings.Rows.Add("", "", "JS", "", "", "", "10", "", "7XQ1", "NAME");
            mappings.Rows.Add("0", "JT", "", "", "", "", "10", "", "7XQ1", "SINE");
            // each DI.X and CI row is told apart by its own field
            mappings.Rows.Add("", "", "", "", "", "TOURDESK", "14", "", "7XQ1", "DI.X");
            mappings.Rows.Add("", "", "", "", "", "CITYDESK", "14", "", "7XQ1", "DI.X");
            mappings.Rows.Add("", "", "", "", "CUST-ACME", "", "15", "", "7XQ1", "CI");
            mappings.Rows.Add("", "", "", "", "CUST-BETA", "", "15", "", "7XQ1", "CI");
            Assert.False(Validation.IsDuplicateMapping(mappings));
            // Same prefix, sine, queue and PCC as the first row, so this is a repeat even though
            // it carries the name MARY.
            mappings.Rows.Add("0", "JS", "MARY", "", "", "", "10", "", "7XQ1", "SINE");
            Assert.True(Validation.IsDuplicateMapping(mappings));

            // the start's check: two document invoice accounts placed on one queue are not a repeat
            File.WriteAllText(Path.Combine(Application.StartupPath, "DIMAP.xml"),
                "<DocumentElement><Mapping_1><DIAC>ACME01</DIAC><QueueNo>12</QueueNo><DestPCC>7XQ1</DestPCC><DestributedBy>DI.AC</DestributedBy></Mapping_1>" +
                "<Mapping_1><DIAC>ACME02</DIAC><QueueNo>12</QueueNo><DestPCC>7XQ1</DestPCC><DestributedBy>DI.AC</DestributedBy></Mapping_1>" +
                "<Mapping_1><DIX>TOURDESK</DIX><QueueNo>14</QueueNo><DestPCC>7XQ1</DestPCC><DestributedBy>DI.X</DestributedBy></Mapping_1>" +
                "<Mapping_1><DIX>CITYDESK</DIX><QueueNo>14</QueueNo><DestPCC>7XQ1</DestPCC><DestributedBy>DI.X</DestributedBy></Mapping_1></DocumentElement>");
            // The key is the queue, the destination PCC and the distribution kind joined: 12 +
            // 7XQ1 + DI.AC gives "127XQ1DI.AC", and "DIMAP" names the file written above.
            Assert.False(Validation.IsDuplicateInMapping("127XQ1DI.AC", "DIMAP"));
            // 14 + 7XQ1 + DI.X gives "147XQ1DI.X". The two DI.X rows differ in their DIX values,
            // TOURDESK and CITYDESK, so they do not count as a repeat.
            Assert.False(Validation.IsDuplicateInMapping("147XQ1DI.X", "DIMAP"));
        }
    }
}
