/*
 * Carries one issue's text, comments and chosen list indexes, as passed in a list to
 * AddIssuesDelegate.
 */
using System.Collections.Generic;

namespace BCF_Manager
{
    public class Issue
    {
        public string title = "";
        public string description = "";
        public string clashId = "";
        public List<uint> labelIndexes = new List<uint>();
        public List<Comment> comments = new List<Comment>();
        /// <summary>
        /// Area, milestone, priority and visibility indexes start at -1, while the unsigned indexes
        /// below start at 0.
        /// </summary>
        public int areaIndex = -1;
        public int milestoneIndex = -1;
        public int priorityIndex = -1;
        public int visibilityIndex = -1;
        public uint typeIndex;
        public uint statusIndex;
        public uint assignedToIndex;
        public uint customSelect1;
        public uint customSelect2;
        public string customText1 = "";
        public string customText2 = "";
    }
}
