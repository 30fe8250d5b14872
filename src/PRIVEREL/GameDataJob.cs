/*
 * Reads and updates job data in the shared game data. A job status is created on first lookup,
 * levels are derived from experience through the master job skill table, and jobs are opened by
 * progress. None of these methods saves.
 */
using System.Collections.Generic;
using UniLinq;
using UnityEngine;


namespace PRIVEREL
{
	public class GameDataJob
	{
		// 職業を取得
		static public Job GetCurrentJob()
		{
			GameData gameData = GameDataManager.Instance.GameData;

			return gameData.currentJob;
		}

		static public string GetCurrentJobName()
		{
			return CalviVio.Singleton<MasterDataText>.Instance.GetLocalizedText(TextId.JOB + (int)GetCurrentJobStatus().jobId, (LanguageColumnId)CalviVio.Singleton<LanguageManager>.Instance.Current);
		}

		static public JobStatus GetJobStatus(Job jobId)
		{
			GameData gameData = GameDataManager.Instance.GameData;
			
			var status = gameData.jobs.Find(x => x.jobId == jobId);

			// A job with no stored status gets a new one, which is added to gameData.jobs, so even
			// a read changes the job list.
			if (status == null)
			{
				status = new JobStatus();
				status.jobId = jobId;
				gameData.jobs.Add(status);
			}

			return status;
		}
		
		static public JobStatus GetCurrentJobStatus()
		{
			GameData gameData = GameDataManager.Instance.GameData;
			return GetJobStatus(gameData.currentJob);
		}

		static public int GetJobSkillLevel(Job jobId)
		{
			// ジョブスキルレベル
			JobStatus status = GetJobStatus(jobId);

			List<JobSkillData> list = MasterDataJobParameter.Instance.GetJobSkillTable();

            return GetJobSkillDataFromJobExperience(status.jobExperience).level;
  
		}

        static public JobSkillData GetJobSkillDataFromJobExperience(int exp)
        {
			List<JobSkillData> list = MasterDataJobParameter.Instance.GetJobSkillTable();
			// Picks the table row with the highest experience threshold not above exp. With
			// thresholds 0, 100 and 250, an exp of 180 gives the row for 100. First throws when no
			// row has a threshold at or below exp.
			var skillData = list.Where(x => x.experience <= exp)
                    .OrderByDescending(x => x.experience)
                    .First();

            return skillData;
        }
        
		static public int GetJobSkillLevelFromJobExperience(int exp)
		{
            var data = GetJobSkillDataFromJobExperience(exp);

            return data.level;
		}

		static public int GetCurrentJobSkillLevel()
		{
			// 現在のジョブのジョブスキル
			GameData gameData = GameDataManager.Instance.GameData;
			return GetJobSkillLevel (gameData.currentJob);
		}

		static public void IncreaseJobExperience(int value) {
			JobStatus status      = GetCurrentJobStatus();
			// The clamp keeps experience from dropping below 0 when value is negative.
			status.jobExperience = Mathf.Clamp(status.jobExperience + value, 0, int.MaxValue);
		}
		static public int GetJobExperience() {
			JobStatus status      = GetCurrentJobStatus();
			return status.jobExperience;
		}
		static public int GetJobNextLevel() {
			JobStatus status      = GetCurrentJobStatus();
			// One above the current level, without checking the table for a higher row.
			return GetJobSkillLevelFromJobExperience(status.jobExperience) + 1;
		}

		static public void UpdateUnlockStatus(int areaId, int dungeonId, Difficulty difficulty)
		{
			GameData gameData        = GameDataManager.Instance.GameData;
			var list                 = MasterDataJobParameter.Instance.GetJobDataList();

			// Opens every job whose unlock area and dungeon ids are both at or below the given
			// ones. Jobs are only ever opened here, never closed.
			var unlockableList = list.Where(x => x.unlockAreaId <= areaId && x.unlockDungeonId <= dungeonId);

			foreach (var unlockableData in unlockableList) {
				JobStatus status = GameDataManager.Instance.GetJobStatus((Job)unlockableData.jobId);
				status.opened  = true;
			}
		}

	}
}
