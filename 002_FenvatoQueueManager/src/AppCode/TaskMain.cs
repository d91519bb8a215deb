/*
 * Represents one task row from the task-main XML. It carries the source PCC, queue, category,
 * mapping file name and note fields, plus the Airline and Days fields filled by
 * Utilities.LoadTaskMaintFileFCL and the fail-queue and PNR fields. Most backing fields start as
 * empty strings, while ToFailQueue, ToFailCat and PNR start as null. ImportXmlToDG reads every
 * task through Utilities.LoadTaskMaintFile and appends one row per task to the grid on the
 * FrmTaskMain singleton.
 */
using System;
using System.Collections.Generic;
using Fenvato.QueueManager.AppCode;

namespace Fenvato.QueueManager.AppCode
{
    class TaskMain
    {
        /// <summary>
        /// No initializer, so this is null until a caller assigns it.
        /// </summary>
        public Settings SettingObj;

        public String SourceQ
        {
            get { return _sourceQ; }
            set { _sourceQ = value; }
        }

        public String FromPCC
        {
            get { return _fromPCC; }
            set { _fromPCC = value; }
        }

        public String FromCategory
        {
            get { return _fromCategory; }
            set { _fromCategory = value; }
        }

        public String FromQueue
        {
            get { return _fromQueue; }
            set { _fromQueue = value; }
        }

        public String Mapping  
        {
            get { return _mapping; }
            set { _mapping = value; }
        }

        public String AddNote
        {
            get { return _addNote; }
            set { _addNote = value; }
        }

        public string Notepad
        {
            get { return _notepad; }
            set { _notepad = value; }
        }

        public string Airline
        {
            get { return _airline; }
            set { _airline = value; }
        }

        public string Days
        {
            get { return _days; }
            set { _days = value; }
        }

        /// <summary>
        /// Uses no state of this instance; every row comes from the task file. LoadTaskMaintFile
        /// returns null when the file has no TaskMain_1 elements, and foreach over null throws. So
        /// an empty task file returns false, just like a missing file. Rows.Add fills cells by
        /// position, so the argument order (FromPCC, FromQueue, FromCategory, AddNote, Notepad,
        /// Mapping) has to line up with the grid's columns.
        /// </summary>
        public bool ImportXmlToDG()
        {
            try
            {
                FrmTaskMain frmTaskMain = FrmTaskMain.Instance;
                IEnumerable<TaskMain> taskMainDetails = Utilities.LoadTaskMaintFile();
                foreach (TaskMain task in taskMainDetails)
                {
                    frmTaskMain.dgTaskMain.Rows.Add(task.FromPCC, task.FromQueue, task.FromCategory, task.AddNote, task.Notepad, task.Mapping);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public string ToFailQueue
        {
            get { return _toFailQueue; }
            set { _toFailQueue = value; }
        }

        public string ToFailCat
        {
            get { return _toFailCat; }
            set { _toFailCat = value; }
        }

        public string PNR
        {
            get { return _pnr; }
            set { _pnr = value; }
        }

        /// <summary>
        /// Unlike the fields below, these three have no initializer and read as null until set.
        /// </summary>
        private string _toFailQueue;
        private string _toFailCat;
        private string _pnr;

        private String _fromPCC = string.Empty;
        private String _fromCategory = string.Empty;
        private String _fromQueue = string.Empty;
        private String _mapping = string.Empty;
        private String _addNote = string.Empty;
        private String _notepad = string.Empty;
        private String _sourceQ = string.Empty;
        private String _airline = string.Empty;
        private String _days = string.Empty;
    }
}
