/*
 * Wraps Game Center calls behind a lazily created singleton component. Awake fills the leaderboard
 * and achievement ID tables and initializes GameCenterManager once per process. The report and
 * submit methods then map an enum value to an ID by its integer position in those tables and
 * forward the call to GameCenterManager. The order of the enums must therefore match the order of
 * the arrays.
 */
using UnityEngine;

namespace XQPlugins
{
	public class IOS_GameCenter : MonoBehaviour {
		/// <summary>
		/// Static, so GameCenterManager.Init and the table setup run only on the first Awake in the
		/// process.
		/// </summary>
		static bool IsInitialized = false;
		private string[] nLeaderBoardIds;
		private string[] nAchievements;

		private static IOS_GameCenter _instance;
		
		public static IOS_GameCenter instance
		{
			get
			{
				if (_instance == null)
				{
					// AddComponent runs Awake on the new component, which performs the setup, and
					// DontDestroyOnLoad keeps the object across scene loads.
					_instance = new GameObject("IOS_GameCenter").AddComponent<IOS_GameCenter>();
					DontDestroyOnLoad(_instance);
				}

				return _instance;
			}
		}

		void Awake()
		{
			
			if(!IsInitialized)
			{
				nLeaderBoardIds = new string[]{
					"grp.Parking3dCN_HD.LevelPassed",
					"grp.Parking3dCN_HD.Time_Level"
				};
				
				nAchievements = new string[]{
					"grp.Parking3D.LoginDays_1",
					"grp.Parking3D.LoginDays_2",
					"grp.Parking3D.LoginDays_3",
					"grp.Parking3D.Share",
					"grp.Parking3D.Pass_1",
					"grp.Parking3D.Pass_ALL",
					"grp.Parking3D.Move_1",
					"grp.Parking3D.Move_2",
					"grp.Parking3D.Move_3",
					"grp.Parking3D.Time_1",
					"grp.Parking3D.Time_2",
					"grp.Parking3D.Time_3",
					"grp.Parking3D.PassInTime_1",
					"grp.Parking3D.PassInTime_2",
					"grp.Parking3D.PassInTime_3",
					"grp.Parking3D.PassInTime_4",
					"grp.Parking3D.PassInTime_5"
				};
				
				GameCenterManager.Init();
				IsInitialized = true;
			}
		}

		public void showLeaderBoard()
		{	
			Debug.Log("showLeaderBoard");
			
			GameCenterManager.ShowLeaderboards();
		}
		
		public void showAchievements()
		{	
			Debug.Log("showAchievements");
			GameCenterManager.ShowAchievements();
		}
		
		public void reportScore(int score,GameCenterScore index,int level)
		{
			Debug.Log("******上传分数:" + index +" 分数:"+ score);
			
			// Enum values at or past the table length are dropped without reporting anything.
			if((int)index >= nLeaderBoardIds.Length)
				return ;
			
			// The Level board is per level: nLevel+1 is appended to the base ID, so with nLevel 4
			// the score goes to the base ID followed by 5.
			if(index == GameCenterScore.Level)
				GameCenterManager.ReportScore (score, nLeaderBoardIds [(int)index]+(GameConfig.nLevel+1), 0);
			else
				GameCenterManager.ReportScore (score, nLeaderBoardIds [(int)index], 0);
			
		}
		
		public void submitAchievement(float percent,AchievementData.Achievement index)
		{
			Debug.Log("******上传成就:" + index +" 百分比:"+ percent);
			
			if((int)index >= nAchievements.Length)
				return;
			// percent is scaled by 100 before sending, so 0.5 is submitted as 50.
			GameCenterManager.SubmitAchievement(percent*100, nAchievements[(int)index],false);
		}

		public void submitAchievement(AchievementData.Achievement index)
		{
			Debug.Log("******上传成就:" + index);
			
			if((int)index >= nAchievements.Length)
				return;
			GameCenterManager.SubmitAchievement(100, nAchievements[(int)index],false);
		}
		
		public void resetAchievements()
		{	
			GameCenterManager.ResetAchievements();
		}

		private void OnScoresListLoaded(SA.Common.Models.Result res)
		{
		}

		private void OnAuthFinished(SA.Common.Models.Result res)
		{
		}
	}

}
