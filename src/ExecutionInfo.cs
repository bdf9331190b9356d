/*
 * Holds one job's timing and count figures as public serializable fields and formats them as a
 * single log line. The three long fields start at long.MaxValue, which marks a value that was
 * never measured. ToString prints those as "? " and prints every other field as it is.
 */
using System;

namespace Intel.DAL.Services.Job
{
    [Serializable]
    public class ExecutionInfo
    {
        public string JobName;
        public string Tag;

        /// <summary>
        /// ToString labels PendingTime, InProgressTime, WbDecorationTime and DecompositionTime with
        /// an "ms" suffix.
        /// </summary>
        public int PendingTime;
        public int InProgressTime;
        /// <summary>
        /// ToString does not print PendingTickCount or InProgressTickCount.
        /// </summary>
        public int PendingTickCount;
        public int InProgressTickCount;
        public uint WritebackBitCount;
        public int WbDecorationTime;
        public int DecompositionTime;

        /// <summary>
        /// long.MaxValue means "not recorded". A real measurement must overwrite it, otherwise
        /// ToString shows "? ". The two fields below follow the same rule.
        /// </summary>
        public long WbDecorationStarvedTime = long.MaxValue;

        public long DecompositionThrottledTime = long.MaxValue;

        public long DecompositionImmediateWaitTime = long.MaxValue;
        
        public uint ImmediateOperationCount;
        public uint ProcedureCount;

        public uint RdpiTaskCount;
        public uint RdpiTsubCount;
        public uint RdpiPayloadCount;
        public bool LoggerIsDebugEnabled;

        public DateTime ExecutionStartedTime;        
        
        public override string ToString()
        {
            // The format has seventeen placeholders, {0} to {16}, and they must stay in step with
            // the argument list. ExecutionStartedTime uses DateTime.ToString(), so its text
            // follows the current culture.
            return 
                string.Format("Name {0}, Tag {1}, PendingTime {2}ms, InProgressTime {3}ms, WritebackBitCount {4}, WbDecorationTime {5}ms, DecompositionTime {6}ms, WbDecorationStarvedTime {7}ms, DecompositionThrottledTime {8}ms, DecompositionImmediateWaitTime {9}ms, ImmediateOperationCount {10}, ProcedureCount {11}, RdpiTaskCount {12}, RdpiTsubCount {13}, RdpiPayloadCount {14}, ExecutionStartedTime {15}, LoggerIsDebugEnabled {16})",
                JobName, 
                Tag, 
                PendingTime, 
                InProgressTime, 
                WritebackBitCount, 
                WbDecorationTime, 
                DecompositionTime, 
                WbDecorationStarvedTime != long.MaxValue ? WbDecorationStarvedTime.ToString() : "? ",
                DecompositionThrottledTime != long.MaxValue ? DecompositionThrottledTime.ToString() : "? ",
                DecompositionImmediateWaitTime != long.MaxValue ? DecompositionImmediateWaitTime.ToString() : "? ",
                ImmediateOperationCount, 
                ProcedureCount, 
                RdpiTaskCount, 
                RdpiTsubCount, 
                RdpiPayloadCount, 
                ExecutionStartedTime.ToString(), 
                LoggerIsDebugEnabled);
        }
    }
}
