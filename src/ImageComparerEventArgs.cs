/*
 * Carries one report from the comparison to the form's ProgressChanged handler, which branches on
 * eventType. Each constructor fills only the fields its kind of report needs: counts for progress,
 * an exception for errors, and counts plus the dictionary of similar pairs for the end of a run.
 * The other fields keep their default values, for example null for the dictionary in a progress
 * report.
 */
using System;
using System.Collections.Generic;

namespace ImageComparer
{
    //! \brief Event arguments. Passed on ProgressChange Event.
    public class ImageComparerEventArgs : EventArgs
    {
        public int filesCount;
        public int comparedCount;
        public int comparedCount2;
        public Exception exception;
        public Dictionary<string, string> similarImagesPaths;

        public EventType eventType;

        public ImageComparerEventArgs(int inFilesCount, int inComparedCount, EventType inEventType)
        {
            this.filesCount = inFilesCount;
            this.comparedCount = inComparedCount;
            this.eventType = inEventType;
        }

        public ImageComparerEventArgs(Exception inException, EventType inEventType)
        {
            this.exception = inException;
            this.eventType = inEventType;
        }

        public ImageComparerEventArgs(int inFilesCount, int inComparedCount, Dictionary<string, string> inSimilarImagesPaths, EventType inEventType)
        {
            this.filesCount = inFilesCount;
            this.comparedCount = inComparedCount;
            this.similarImagesPaths = inSimilarImagesPaths;
            this.eventType = inEventType;
        }
    }
}
