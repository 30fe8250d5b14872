/*
 * Loads the job list, the job skill table and per-level job parameters, then groups the parameter
 * rows by job id so that a level lookup only scans that job's rows. The constructor is private, so
 * the class is created only through the singleton base. GameDataStatus.GetPlayerOriginParameter
 * reads from it using the current job and player level.
 */
using System.Collections.Generic;
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
    /// <summary>
    /// ジョブ・マスターデータ管理クラス。
    /// </summary>
    public class MasterDataJobParameter : CalviVio.Singleton<MasterDataJobParameter>
    {
        private List<JobData> jobs = new List<JobData>();

        /// <summary>
        /// Maps each job id to all of its parameter rows, kept in sheet order.
        /// </summary>
        private Dictionary<int, List<JobParameterData>> charaParameters = new Dictionary<int, List<JobParameterData>>();

        private List<JobSkillData> jobSkillTable = new List<JobSkillData>();

        private MasterDataJobParameter()
        {
            LocalFileSystem.FileCopyResourcesToPersistentDataRoutine("MasterDataJobParameter");
            string json = LocalFileSystem.LoadFromPersistentDataPath("MasterDataJobParameter", true);
            jobSkillTable = ExcelJsonLoader.LoadFromJson<List<JobSkillData>>(json, "jobSkillTable");
            jobs = ExcelJsonLoader.LoadFromJson<List<JobData>>(json, "jobs");
            List<JobParameterData> jps = ExcelJsonLoader.LoadFromJson<List<JobParameterData>>(json, "jobparams");

            // With rows (job 1, lv 1), (job 1, lv 2) and (job 2, lv 1), key 1 ends up with two
            // rows and key 2 with one; a null "jobparams" sheet makes this loop throw.
            foreach (var jobParam in jps)
            {
                if (!charaParameters.ContainsKey(jobParam.job))
                {
                    charaParameters.Add(jobParam.job, new List<JobParameterData>());
                }
                charaParameters[jobParam.job].Add(jobParam);
            }
        }

        public List<JobData> GetJobDataList()
        {
            return jobs;
        }

        public JobData GetJobData(Job job)
        {
            // The Job enum is cast to int to compare with jobId.
            return jobs.Find(x => x.jobId == (int)job);
        }

        public JobParameterData GetParameterData(Job job, int lv)
        {
            // Indexing the dictionary throws KeyNotFoundException when the job has no parameter
            // rows at all.
            List<JobParameterData> datas = charaParameters[(int)job];
            // Returns null when the job has rows but none at this level.
            return datas.Find(x => x.lv == lv);
        }

        /// <summary>
        /// ジョブスキル状態テーブルを参照。
        /// </summary>
        /// <returns></returns>
        public List<JobSkillData> GetJobSkillTable()
        {
            return jobSkillTable;
        }

        /// <summary>
        /// ジョブスキル状態データを参照。
        /// </summary>
        /// <param name="jobId"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public JobSkillData GetJobSkillData(int jobId, int level)
        {
            return jobSkillTable.Find(x => x.jobId == jobId && x.level == level);
        }
    }
}
