/*
 * Supplies leaderboard UI text in several languages. LanguageLeaderboard_Base declares one method
 * per text, and four subclasses return fixed strings; the JP and KR subclasses return the same
 * English strings as EN. The LanguageLeaderboard singleton maps GameConfig.nLanguage to a
 * subclass, falls back to the Chinese one for any value not listed, and forwards only four of the
 * texts to callers.
 */
using UnityEngine;

/// <summary>
/// Every text is abstract, so a subclass for a new language must override all of them before it
/// compiles.
/// </summary>
public abstract class LanguageLeaderboard_Base {

	public abstract string WARN_LOADING();
	public abstract string WARN_TYPE();				
	public abstract string WARN_NOUSER();
	public   abstract string WARN_ERROR();
	public    abstract string WARN_TIMEOUT();			
	public    abstract string WARN_NoNetwork();		
	public  abstract string WARN_NoAddress();
	public  abstract string TEXT_Me();
	public   abstract string TEXT_Leanderboard();
	/// <summary>
	/// Returns the caption of one of four rank tabs, in the order global, country, province, city.
	/// In every shown subclass, an index outside 0 to 3 throws IndexOutOfRangeException.
	/// </summary>
	public  abstract string TAB_Names(int index);	
	public   abstract string LIST_Rank();
	public  abstract string LIST_Name();
	public  abstract string LIST_Score();
	public   abstract string LIST_Country();
	public   abstract string LIST_Province();
	public   abstract string LIST_City();
	/// <summary>
	/// These classes hold only the messages for a short name, a name with disallowed characters and
	/// a long name; no length or character limit is defined here.
	/// </summary>
	public   abstract string RankInfo_NameShort();
	public   abstract string RankInfo_NameChars();
	public    abstract string RankInfo_NameLong();
	public    abstract string RankInfo_NameModifySuccess();
	public   abstract string RankInfo_NameModifyFail();
}


#region 中文

/// <summary>
/// Chinese texts; also the fallback for any GameConfig.nLanguage value other than EN, JP and KR.
/// </summary>
public class LanguageLeaderboard_CN : LanguageLeaderboard_Base {
	public override string WARN_LOADING() {
		return "请稍后，正在载入数据....";
	}
	
	public override string WARN_TYPE() {
		return "排行榜类型错误!";
	}
	
	public override string WARN_NOUSER()  {
		return "用户不存在!";
	}
	
	public override string WARN_ERROR() {
		return "未知错误!";
	}
	
	public override string WARN_TIMEOUT() {
		return "连接超时!";
	}
	
	public override string WARN_NoNetwork()  {
		return "网络不给力";
	}
	
	public override string WARN_NoAddress() {
		return "对不起，我们没获取到您的位置~~";
	}
	
	public override string TEXT_Me() {
		return "我";
	}
	
	public override string TEXT_Leanderboard() {
		return "排行榜";
	}
	
	/// <summary>
	/// Builds the four-entry array on each call and indexes it directly, so the only bounds check
	/// is the array's own.
	/// </summary>
	public override string TAB_Names(int index) {
		string[] names = new string[4] { "全球", "国家", "省", "市" };
		return names [index];
	}
	
	public override string LIST_Rank() {
		return "排名";
	}
	
	public override string LIST_Name() {
		return "玩家";
	}
	
	public override string LIST_Score() {
		return "得分";
	}

	public override string LIST_Country() {
		return "国家";
	}
	
	public override string LIST_Province() {
		return "省份";
	}
	
	public override string LIST_City() {
		return "城市";
	}

	public override string RankInfo_NameShort() {
		return "名字太短!";
	}
	
	public override string RankInfo_NameChars() {
		return "不能包含特殊字符!";
	}

	public override string RankInfo_NameLong() {
		return "名字太长!";
	}

	public override string RankInfo_NameModifySuccess() {
		return "修改成功!";
	}

	public override string RankInfo_NameModifyFail() {
		return "修改失败!";
	}
}

#endregion

#region 英文
/// <summary>
/// English texts, selected when GameConfig.nLanguage is EN.
/// </summary>
public class LanguageLeaderboard_EN : LanguageLeaderboard_Base {
	public override string WARN_LOADING() {
		return "Loading....";
	}
	
	public override string WARN_TYPE() {
		return "Rank Type Error!";
	}
	
	public override string WARN_NOUSER()  {
		return "User does not exist!";
	}
	
	public override string WARN_ERROR() {
		return "Unknow Error!";
	}
	
	public override string WARN_TIMEOUT() {
		return "Time Out!";
	}
	
	public override string WARN_NoNetwork()  {
		return "No networking!";
	}
	
	public override string WARN_NoAddress() {
		return "Please open gps!";
	}
	
	public override string TEXT_Me() {
		return "Me";
	}
	
	public override string TEXT_Leanderboard() {
		return "Leaderboard";
	}
	
	/// <summary>
	/// Uses the same tab order as the Chinese array, so an index picks the same tab in either
	/// language; for example, 2 gives PROVINCE here.
	/// </summary>
	public override string TAB_Names(int index) {
		string[] names = new string[4] { "GLOBAL", "COUNTRY", "PROVINCE", "CITY" };
		return names [index];
	}
	
	public override string LIST_Rank() {
		return "RANK";
	}
	
	public override string LIST_Name() {
		return "NAME";
	}
	
	public override string LIST_Score() {
		return "SCORE";
	}
	
	public override string LIST_Country() {
		return "COUNTRY";
	}
	
	public override string LIST_Province() {
		return "PROVINCE";
	}
	
	public override string LIST_City() {
		return "CITY";
	}

	public override string RankInfo_NameShort() {
		return "User name too short!";
	}
	
	public override string RankInfo_NameChars() {
		return "User name can not contain specail chars!";
	}

	public override string RankInfo_NameLong() {
		return "User name too long!";
	}

	public override string RankInfo_NameModifySuccess() {
		return "Modify success!";
	}

	public override string RankInfo_NameModifyFail() {
		return "Modify failed!";
	}
}
#endregion

#region 日文
/// <summary>
/// Selected for JP; every method returns the same string as the English class.
/// </summary>
public class LanguageLeaderboard_JP : LanguageLeaderboard_Base {
	public override string WARN_LOADING() {
		return "Loading....";
	}
	
	public override string WARN_TYPE() {
		return "Rank Type Error!";
	}
	
	public override string WARN_NOUSER()  {
		return "User does not exist!";
	}
	
	public override string WARN_ERROR() {
		return "Unknow Error!";
	}
	
	public override string WARN_TIMEOUT() {
		return "Time Out!";
	}
	
	public override string WARN_NoNetwork()  {
		return "No networking!";
	}
	
	public override string WARN_NoAddress() {
		return "Please open gps!";
	}
	
	public override string TEXT_Me() {
		return "Me";
	}
	
	public override string TEXT_Leanderboard() {
		return "Leaderboard";
	}
	
	public override string TAB_Names(int index) {
		string[] names = new string[4] { "GLOBAL", "COUNTRY", "PROVINCE", "CITY" };
		return names [index];
	}
	
	public override string LIST_Rank() {
		return "RANK";
	}
	
	public override string LIST_Name() {
		return "NAME";
	}
	
	public override string LIST_Score() {
		return "SCORE";
	}
	
	public override string LIST_Country() {
		return "COUNTRY";
	}
	
	public override string LIST_Province() {
		return "PROVINCE";
	}
	
	public override string LIST_City() {
		return "CITY";
	}
	
	public override string RankInfo_NameShort() {
		return "User name too short!";
	}
	
	public override string RankInfo_NameChars() {
		return "User name can not contain specail chars!";
	}
	
	public override string RankInfo_NameLong() {
		return "User name too long!";
	}
	
	public override string RankInfo_NameModifySuccess() {
		return "Modify success!";
	}
	
	public override string RankInfo_NameModifyFail() {
		return "Modify failed!";
	}
}
#endregion

#region 韩语
/// <summary>
/// Selected for KR; every method returns the same string as the English class.
/// </summary>
public class LanguageLeaderboard_KR : LanguageLeaderboard_Base {
	public override string WARN_LOADING() {
		return "Loading....";
	}
	
	public override string WARN_TYPE() {
		return "Rank Type Error!";
	}
	
	public override string WARN_NOUSER()  {
		return "User does not exist!";
	}
	
	public override string WARN_ERROR() {
		return "Unknow Error!";
	}
	
	public override string WARN_TIMEOUT() {
		return "Time Out!";
	}
	
	public override string WARN_NoNetwork()  {
		return "No networking!";
	}
	
	public override string WARN_NoAddress() {
		return "Please open gps!";
	}
	
	public override string TEXT_Me() {
		return "Me";
	}
	
	public override string TEXT_Leanderboard() {
		return "Leaderboard";
	}
	
	public override string TAB_Names(int index) {
		string[] names = new string[4] { "GLOBAL", "COUNTRY", "PROVINCE", "CITY" };
		return names [index];
	}
	
	public override string LIST_Rank() {
		return "RANK";
	}
	
	public override string LIST_Name() {
		return "NAME";
	}
	
	public override string LIST_Score() {
		return "SCORE";
	}
	
	public override string LIST_Country() {
		return "COUNTRY";
	}
	
	public override string LIST_Province() {
		return "PROVINCE";
	}
	
	public override string LIST_City() {
		return "CITY";
	}
	
	public override string RankInfo_NameShort() {
		return "User name too short!";
	}
	
	public override string RankInfo_NameChars() {
		return "User name can not contain specail chars!";
	}
	
	public override string RankInfo_NameLong() {
		return "User name too long!";
	}
	
	public override string RankInfo_NameModifySuccess() {
		return "Modify success!";
	}
	
	public override string RankInfo_NameModifyFail() {
		return "Modify failed!";
	}
}
#endregion

/// <summary>
/// The texts of GameConfig.nLanguage, picked on each read so a change of language shows at once.
/// </summary>
public class LanguageLeaderboard {

	/// <summary>
	/// Created on the first read of instance and kept for the rest of the run. It holds no language
	/// field of its own, so nothing here caches the chosen language.
	/// </summary>
	private static LanguageLeaderboard _instance = null;
	public static LanguageLeaderboard instance {
		get {
			if (_instance == null) {
				_instance = new LanguageLeaderboard();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Allocates a new text object on every read. For example, after GameConfig.nLanguage switches
	/// from CN to EN, the next TEXT_Me read returns "Me" with no other call needed.
	/// </summary>
	private LanguageLeaderboard_Base texts {
		get {
			// Any value other than EN, JP or KR reaches the default branch and gets the Chinese
			// texts.
			switch (GameConfig.nLanguage) {
			case GameConfig.Language.EN:
				return new LanguageLeaderboard_EN();
			case GameConfig.Language.JP:
				return new LanguageLeaderboard_JP();
			case GameConfig.Language.KR:
				return new LanguageLeaderboard_KR();
			default:
				return new LanguageLeaderboard_CN();
			}
		}
	}

	/// <summary>
	/// Only this warning, TEXT_Me, TEXT_Leanderboard and TAB_Names are forwarded; the other base
	/// texts are reachable only through a subclass instance.
	/// </summary>
	public string WARN_NoNetwork {
		get {
			return texts.WARN_NoNetwork();
		}
	}

	public string TEXT_Me {
		get {
			return texts.TEXT_Me();
		}
	}

	public string TEXT_Leanderboard {
		get {
			return texts.TEXT_Leanderboard();
		}
	}

	/// <summary>
	/// Passes the index straight through, so the 0 to 3 range of the subclass arrays applies here
	/// too.
	/// </summary>
	public string TAB_Names(int index) {
		return texts.TAB_Names(index);
	}
}
