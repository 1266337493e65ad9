/*
 * Server sync and platform hooks for the game. Coroutines post forms to GameData.ServerHost on a
 * fixed port, parse the JSON reply with LitJson and pass each field through SaveKeyValue, which
 * writes the value into GameData and saves it. GET_UPDATE fetches online configuration and reports
 * through Event_UpdateComplete; GET pulls saved progress and activation gems; PostLeveStarAndScore
 * uploads score, gems and level strings. GET_UPDATE and GET set GameData.NetAvailable from their
 * result, and the page popups check that flag so they stay silent offline. The other public
 * methods have empty bodies.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;

public class PhoneInterface:EventDispatcher
{
	[HideInInspector]
	public GameControl Control;
	
	public void init(){
	}
	
	public void ShowMoreGame(){
	}
	
	public void ShowLeaderBoard(){
	}
	
	public void SubmitScoreAuto(){
	}
	public void SubmitInfiniteScoreAuto(){
	}
	
	public void SubmitHighScore(){
	}

	public void TostMessage(string msg){
	}

	public void ShowFeedBack(){
	}
	
	public void ShowFaceBook(){
	}
	public void ShowTwitter(){
	}

	public void ShowShare(){
	}

	public void ShowInterstitial(){
	}
	public void HideAd(){
	}
	public void ShowAd(){
	}
	
	public void SaveScoreData(string data){
	}
	public void SaveStarData(string data){
	}
	public void LeaderBoardScoreCallback(string score){
	}
	public void VerifyPackageId(){
	}
	public void ShowWindows(string title, string content){
	}
	public void GetNetWorkState(){
	}
	/// <summary>
	/// Applies one named server field to GameData and saves it. Where JsonStr is passed, it is used
	/// as a substring check that the key appears in the reply before indexing. Callers pass null
	/// only for keys whose cases skip that check. Most cases write only when the value has changed.
	/// </summary>
	public void SaveKeyValue(string key,string JsonStr,JsonData data){
		switch(key){
		case "iosid":
			if(JsonStr.Contains("iosid")){
				string iosid=(string)data["iosid"];
				if(GameData.RateAppId!=iosid){
					GameData.RateAppId=iosid;
					GameData.SaveStringPrefs("RateAppId", GameData.RateAppId);
				}
			}
			break;
		case "CongfigVersion":
			if(JsonStr.Contains("CongfigVersion")){
				int Web_Config_Version=(int)data["CongfigVersion"];
				// The stored config version only rises: with 3 stored, a reply of 2 is ignored and
				// 5 is saved; zero or negative is never saved.
				if(Web_Config_Version > 0 && Web_Config_Version > GameData.web_config_version){
					GameData.web_config_version = Web_Config_Version;
					GameData.SaveIntPrefs("web_config_version", GameData.web_config_version);
				}
			}
			break;
		case "score":
			
			string score=(string)data["score"];
			int tempScore=0;
			// An unparsable score leaves tempScore at 0, which the next test skips.
			if(!int.TryParse(score, out tempScore)){}
			if(tempScore>0){
				// The submitted and local high scores for the current mode are raised
				// independently, then saved together.
				if(tempScore>(int)GameData.SubmitHighScore[GameData.levelMode_Index]){
					GameData.SubmitHighScore[GameData.levelMode_Index]=tempScore;
				}
				if(tempScore>GameData.getHighScore(GameData.levelMode_Index)){
					GameData.HIGHSCORE[GameData.levelMode_Index]=tempScore;
				}
				GameData.saveHighSore(GameData.levelMode_Index);
			}
			break;
		case "LevelScoreString":
			bool LBlevels=false;
			// Level data is loaded only if at least one HighscoreType entry is 0.
			for(int i=0;i<GameData.HighscoreType.Count;i++){
				if((int)GameData.HighscoreType[i]==0){
					LBlevels=true;
				} 
			}
			
			if(LBlevels){
				// The server string replaces local level data only when GameData.GetUnlockLevel of
				// it is at least LevelConfig.unlock_level.
				if(GameData.GetUnlockLevel((string)data["LevelScoreString"])>= LevelConfig.unlock_level){
					GameData.LoadGameData(GameData.levelMode_Index,"score", (string)data["LevelScoreString"]);
				}
			}
			break;
		case "LevelStarString":
			bool LBlevels2=false;
			for(int i=0;i<GameData.HighscoreType.Count;i++){
				if((int)GameData.HighscoreType[i]==0){
					LBlevels2=true;
				} 

			}
			if(LBlevels2){
				if(GameData.GetUnlockLevel((string)data["LevelStarString"])>= LevelConfig.unlock_level){
					GameData.LoadGameData(GameData.levelMode_Index,"star",(string)data["LevelStarString"]);
				}
			}
			
			break;
		case "activate":
			// One-time grant: the gems are added once, then the saved activate flag blocks later
			// replies.
			if(GameData.activate_bool==0){
				if(JsonStr.Contains("Gems")){
					int Gems=(int)data["Gems"];
					GameConfig.GEMNUM=GameConfig.GEMNUM+Gems;
					GameData.SaveGemNum();
					GameData.activate_bool=1;
					GameData.SaveIntPrefs("activate", 1);
				}
			}
			break;

		case "updateVersion":
			
			// The value is read from the updateVer field, not a field named updateVersion.
			GameData.updateVersion=(int)data["updateVer"];
			GameData.SaveIntPrefs("updateVersion", GameData.updateVersion);
			break;
		case "Submit_Cha":
			int Submit_Cha=(int)data["Submit_Cha"];
			// Only a positive value replaces the stored one.
			if(Submit_Cha>0){
				GameData.update_time_cha=Submit_Cha;
				GameData.SaveIntPrefs("updateTimeCha", GameData.update_time_cha);
			}
			break;
		case "InAdShow":
			int InAdShow=(int)data["InAdShow"];
			if(InAdShow!=GameData.InAdShow){
				GameData.InAdShow=InAdShow;
				GameData.SaveIntPrefs("InAdShow", GameData.InAdShow);
			}
			break;
		case "TuiRate":
			int tuiRate=(int)data["TuiRate"];
			if(GameData.tuijian_Rate!=tuiRate){
				GameData.tuijian_Rate=tuiRate;
				GameData.SaveIntPrefs("tuijian_Rate", GameData.tuijian_Rate);
			}
			break;
		case "TuiIcon":
			string tuiIcon=(string)data["TuiIcon"];
			if(GameData.tujian_icon!=tuiIcon){
				GameData.tujian_icon=tuiIcon;
				GameData.SaveStringPrefs("tujian_icon", GameData.tujian_icon);
			}
			break;
		case "TuiAppId":
			string tuiAppId=(string)data["TuiAppId"];
			if(GameData.tujian_appId!=tuiAppId){
				// On a new app id, the viewed flag stored under the previous id and the last popup
				// time are reset before the id is swapped, so EnablePopTui measures the gap from
				// zero for the new app.
				GameData.SaveIntPrefs(GameData.tujian_appId+"_tui", 0);
				GameData.SaveIntPrefs("LastPopTuiTimes", 0);
				GameData.tujian_appId=tuiAppId;
				GameData.SaveStringPrefs("tujian_appId", GameData.tujian_appId);
				
			}
			break;
		case "IAdShow":
			// Reads the IAd_Show field, while the saved preference key is IAdShow.
			int IAd_Show=(int)data["IAd_Show"];
			if(IAd_Show!=GameData.IAd_Show){
				GameData.IAd_Show=IAd_Show;
				GameData.SaveIntPrefs("IAdShow", GameData.IAd_Show);
			}
			break;
		case "IAdUnit":
			// Null or empty units are ignored, so a missing field keeps the stored unit.
			if(data["IAd_Unit"]!=null){
				string IAd_Unit=(string)data["IAd_Unit"];
				if(IAd_Unit!=null && !IAd_Unit.Equals (string.Empty)){
					if(!IAd_Unit.Equals(GameData.IAd_Unit)){
						
						GameData.IAd_Unit=IAd_Unit;
						GameData.SaveStringPrefs("IAdUnit", GameData.IAd_Unit);
					}
				}
			}
			break;
			
		case "FlowTuiIcon":
			string flowtui_icon=(string)data["FlowTuiIcon"];
			if(GameData.flowtujian_icon!=flowtui_icon){
				GameData.flowtujian_icon=flowtui_icon;
				GameData.SaveStringPrefs("flowtujian_icon", GameData.flowtujian_icon);
			}
			break;
		case "FlowTuiAppleId":
			string flowtui_appleId=(string)data["FlowTuiAppleId"];
			if(GameData.flowtui_appleId!=flowtui_appleId){
				// Resets the flag stored under the previous apple id, then saves the new id
				// directly through PlayerPrefs.
				GameData.SaveIntPrefs(GameData.flowtui_appleId+"_flowtui", 0);
				GameData.flowtui_appleId=flowtui_appleId;
				PlayerPrefs.SetString("flowtui_appleId", GameData.flowtui_appleId);
				
			}
			break;
			default:
			break;
		}
		
	}
	
	public void UpdateOnlineConfig() {
		
		StartCoroutine(GET_UPDATE());
	}
	
	/// <summary>
	/// Requests brand configuration. In debug builds ver is sent as 0 instead of the stored
	/// updateVersion.
	/// </summary>
	IEnumerator GET_UPDATE() {
		
		
		string host=adaptationHost(GameData.ServerHost,"7538");
		WWWForm form = new WWWForm();
		form.AddField("synctype", "branddata");
		form.AddField("appId", GameData.appId);
		if(GameData.Platform==GameConfig.IPHONE){
			form.AddField("phoneType", "iphone");
		}else {
			form.AddField("phoneType", "android");
		}
		if(GameData.IsDebug){
			form.AddField("ver", 0);
		}else{
			form.AddField("ver", GameData.updateVersion);
		}
		WWW getData = new WWW(host, form);
		
		yield return getData;
		// A transport error or an empty body marks the network unavailable; in these two cases the
		// completion event is dispatched only in debug builds.
		if (getData.error != null) {
			if(GameData.IsDebug){
				print("error :" + getData.error);
				UpdateEvent temp_data=new UpdateEvent("error", 1);
				dispatch("Event_UpdateComplete",temp_data);
			}
			GameData.NetAvailable=0;
		} else {
			if(getData.text==string.Empty){
				if(GameData.IsDebug){
					UpdateEvent temp_data=new UpdateEvent("error", 1);
					dispatch("Event_UpdateComplete",temp_data);
				}
				GameData.NetAvailable=0;
			}else{
				if(GameData.IsDebug){
					print(getData.text);
				}
				GameData.NetAvailable=1;
				string JsonStr=getData.text;
				JsonData data = JsonMapper.ToObject(JsonStr);
				string state=(string)data["state"];
				// The config version is applied from any parsed reply, before state is checked.
				SaveKeyValue("CongfigVersion", JsonStr, data);
				if(state.Equals("success")){
					int type=(int)data["type"];

					// Only type 1 carries the full configuration set, but any success still
					// reports success.
					if(type == 1){
						SaveKeyValue("iosid", JsonStr, data);
						SaveKeyValue("updateVersion", null, data);
						SaveKeyValue("Submit_Cha", null, data);
						SaveKeyValue("InAdShow", null, data);
						SaveKeyValue("TuiRate", null, data);
						SaveKeyValue("TuiIcon", null, data);
						SaveKeyValue("TuiAppId", null, data);
						SaveKeyValue("IAdShow", null, data);
						SaveKeyValue("IAdUnit", null, data);
						SaveKeyValue("FlowTuiIcon", null, data);
						SaveKeyValue("FlowTuiAppleId", null, data);
						
					}
					UpdateEvent temp_data=new UpdateEvent("success", 1);
					dispatch("Event_UpdateComplete",temp_data);
				}else if(state.Equals("error")){
					// A server error is forwarded with the code from error_type.
					int error_type=(int)data["error_type"];
					UpdateEvent temp_data=new UpdateEvent("error", error_type);
					dispatch("Event_UpdateComplete",temp_data);
				}
				
			}
		}
	}
	/// <summary>
	/// Strips one trailing slash and appends the port: "host/" with "80" gives "host:80".
	/// </summary>
	private string adaptationHost(string hostStr,string port){
		string host=hostStr;
		if(host.EndsWith("/")){
			host=hostStr.Substring(0,hostStr.Length-1);
		}
		host = host + ":" + port;
		return host;
	}
	public void RequestGameData() {
		
		StartCoroutine(GET());
	}
	
	/// <summary>
	/// Requests stored progress for this device, sending its id, ratio, name and emails.
	/// </summary>
	IEnumerator GET() {
		
		
		string host=adaptationHost(GameData.ServerHost,"7538");
		WWWForm form = new WWWForm();
		form.AddField("synctype", "updatedata");
		form.AddField("appId", GameData.appId);
		if(GameData.Platform==GameConfig.IPHONE){
			form.AddField("phoneType", "iphone");
		}else {
			form.AddField("phoneType", "android");
		}
		form.AddField("phoneId", GameData.Phone_UUID);
		form.AddField("Ratio",GameData.PhoneRatio);
		form.AddField("PName",GameData.Phone_Name);
		form.AddField("Emails",GameData.UserEmails);
		
		WWW getData = new WWW(host, form);
		
		yield return getData;
		if (getData.error != null) {
			if(GameData.IsDebug){
				print("error :" + getData.error);
				
			}
			GameData.NetAvailable=0;
		} else {
			if(getData.text==string.Empty){
				if(GameData.IsDebug){
					print("error============================");
				}
				GameData.NetAvailable=0;
			}else{
				GameData.NetAvailable=1;
				string JsonStr=getData.text;
				if(GameData.IsDebug){
					print(JsonStr);
				}
				JsonData data = JsonMapper.ToObject(JsonStr);
				string state=(string)data["state"];
				// The app id and activation gems are applied before state is checked; a type 2
				// success also restores the score and level strings.
				SaveKeyValue("iosid", JsonStr, data);
				SaveKeyValue("activate", JsonStr, data);
				if(state.Equals("success")){
					int type=(int)data["type"];
					
					if(type == 1){
						
					}else if(type == 2){
						SaveKeyValue("score", null, data);
						SaveKeyValue("LevelScoreString", null, data);
						SaveKeyValue("LevelStarString", null, data);
						
					}else if(type == 3){
						
					}
					
				}else if(state.Equals("error")){
				}
				
				
			}
		}
	}
	
	public void SaveLeveStarAndScore(int score, string stardata, string scoredata) {
		
		StartCoroutine(PostLeveStarAndScore(score, stardata, scoredata));
	}
	
	/// <summary>
	/// Uploads the current gems, score and level strings along with the device fields. Network
	/// errors and empty replies are ignored, and only the app id from the reply is applied.
	/// </summary>
	IEnumerator PostLeveStarAndScore(int score, string stardata, string scoredata) {
		
		
		string host=adaptationHost(GameData.ServerHost,"7538");
		WWWForm form = new WWWForm();
		form.AddField("synctype", "updatedata");
		form.AddField("appId", GameData.appId);
		if(GameData.Platform==GameConfig.IPHONE){
			form.AddField("phoneType", "iphone");
		}else {
			form.AddField("phoneType", "android");
		}
		form.AddField("phoneId", GameData.Phone_UUID);
		form.AddField("gems", GameConfig.GEMNUM);
		form.AddField("score", score);
		form.AddField("lStarString", stardata);
		form.AddField("lScoreString", scoredata);
		form.AddField("Ratio",GameData.PhoneRatio);
		form.AddField("PName",GameData.Phone_Name);
		form.AddField("Emails",GameData.UserEmails);
		
		WWW getData = new WWW(host, form);
		
		yield return getData;
		if (getData.error != null) {
		} else {
			if(getData.text==string.Empty){
				yield break;
			}
			
			string JsonStr=getData.text;
			JsonData data = JsonMapper.ToObject(JsonStr);
			string state=(string)data["state"];
			if(GameData.IsDebug){
				print(JsonStr);
			}
			SaveKeyValue("iosid", JsonStr, data);
			if(state.Equals("success")){
			}else if(state.Equals("error")){
				
			}
		}
	}
}
