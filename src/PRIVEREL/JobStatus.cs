/*
 * Serializable per-job record of the job id, an opened flag and the job's experience.
 */
using System;

namespace PRIVEREL
{
    [Serializable]
    public class JobStatus
    {
        public Job jobId;
        public bool opened;
        public int jobExperience;
    }
}
