/*
 * Holds one routing entry from a mapping XML file as plain string properties. Each backing field
 * starts as an empty string, so an unset value reads as "" instead of null.
 * Utilities.LoadMappingFile builds one instance per Mapping_1 element and assigns every property
 * except TaskMainObj.
 */
using System;
using Fenvato.QueueManager.AppCode;

namespace Fenvato.QueueManager.AppCode
{
    class Mapping
    {
        /// <summary>
        /// No initializer, so this stays null until a caller assigns it.
        /// </summary>
        public TaskMain TaskMainObj;

        public String PrefixAgentSine
        {
            get { return _prefixAgentSine; }
            set { _prefixAgentSine = value; }
        }
        
        public String AgentSine
        {
            get { return _AgentSine; }
            set { _AgentSine = value; }
        }

        public String AgentName
        {
            get { return _AgentName; }
            set { _AgentName = value; }
        }
        
        public String DIAC
        {
            get { return _DIAC; }
            set { _DIAC = value; }
        }

        public String CI
        {
            get { return _CI; }
            set { _CI = value; }
        }

        public String DIX
        {
            get { return _DIX; }
            set { _DIX = value; }
        }

        public String QueueNo
        {
            get { return _QueueNo; }
            set { _QueueNo = value; }
        }

        public String Category
        {
            get { return _Category; }
            set { _Category = value; }
        }

        public String DestPCC
        {
            get { return _DestPCC; }
            set { _DestPCC = value; }
        }
        /// <summary>
        /// LoadMappingFile fills this from the XML element spelled "DestributedBy", not
        /// "DistributedBy".
        /// </summary>
        public String DistributedBy
        {
            get { return _DistributedBy; }
            set { _DistributedBy = value; }
        }
        
        /// <summary>
        /// The empty-string defaults can still be replaced by null. LoadMappingFile assigns
        /// PrefixAgentSine, AgentSine and DIAC with no ?? fallback, so a missing element leaves
        /// null in those three.
        /// </summary>
        private String _prefixAgentSine = string.Empty;
        private String _AgentSine = string.Empty;

        private String _AgentName = string.Empty;

        private String _DIAC = string.Empty;

        private String _CI = string.Empty;

        private String _DIX = string.Empty;

        private String _QueueNo = string.Empty;

        private String _Category = string.Empty;

        private String _DestPCC = string.Empty;

        private String _DistributedBy = string.Empty;
    }
}
