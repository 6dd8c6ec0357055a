using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.Xml;
using System;

public class csSolrofenLibManager : MonoBehaviour 
{
	public bool mIsLoadedData = false;

	private AD_RENDER_STATE mAdRenderState = AD_RENDER_STATE.AD_RENDER_STATE_LOADING;	
	public enum AD_RENDER_STATE
	{
		AD_RENDER_STATE_LOADING = 0,
		AD_RENDER_STATE_CPM,
		AD_RENDER_STATE_MID,
		AD_RENDER_STATE_APPLIST,
	}
	
	public String mSolrofenADServer = "http://newad.adserver.example/ads/mapi/";
	public String mPackageName = "com.solrofen.projectcubezero";

    public List<GameObject> mPopupContainer = new List<GameObject>();	
	private Dictionary<String,List<Dictionary<String,String>>> mInfoContainer = new Dictionary<String,List<Dictionary<String,String>>>();

    public static csSolrofenLibManager _instance = null;

    void Awake()
    {

		DontDestroyOnLoad(transform.gameObject);
    }

    public static csSolrofenLibManager GetInstance()
    {
        if (_instance == null)
        {
            GameObject managerObject = new GameObject("SolrofenLibManager");
            managerObject.AddComponent<csSolrofenLibManager>();
            _instance = managerObject.GetComponent<csSolrofenLibManager>();
            _instance.CustomInit();
        }
        
        return _instance;
    }

   	public void CustomInit()
    {
		Debug.Log ("CustomInit  " + name );
		//광고의 순서를 계속 돌리기 위한 index
		mIndexList["order_applist"] = 0;
	}

	public Dictionary<String,int> mIndexList = new Dictionary<String,int>();
	public void LoadAdDataFromServer()
	{
		//서버에서 광고정보를 요청하고 , 리스폰스가 오면 저장한다음 가지고 있는다.
		if(mIsLoadedData == true)
            return;
		
		String platform = string.Empty;									
		#if UNITY_ANDROID 
			platform = "market/" ;
		#elif UNITY_IPHONE 
			platform = "appstore/" ;
		#else
			platform = "web/" ;
		#endif	
		
		String targetAddress = mSolrofenADServer+platform+"adlist.php";
		
		WWWForm form = new WWWForm();
		  
		form.AddField( "package", mPackageName );
		
		String local = GetCurrentLocalLanguage();
		form.AddField( "local", local );
			
		Debug.Log("URL : " + targetAddress + "-->" + local );		
			
		WWW www = new WWW(targetAddress,form);		
		StartCoroutine( ResponseFromServer(www));
	}
	
		
	private IEnumerator ResponseFromServer(WWW _www)
	{		
		yield return _www;	
		
		if(_www.error != null || _www.text == String.Empty)
		{
			Debug.Log("Ad list request failed : " + _www.error);
			yield break;
		}
				
		if(mIsLoadedData == false)
		{
			Debug.Log (_www.text);					
			XmlDocument xmlDoc = new XmlDocument(); 
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(_www.text);
			
			XmlNode rootNode = xmlDoc.DocumentElement;	
			List<Dictionary<String,String>> order_cpm_container = new List<Dictionary<String,String>>();
			List<Dictionary<String,String>> order_mid_container = new List<Dictionary<String,String>>();
			List<Dictionary<String,String>> order_applist_container = new List<Dictionary<String,String>>();
						
			
			if(rootNode.HasChildNodes == true)
			{
				XmlNodeList childs = rootNode.ChildNodes;	
				
				for( int i = 0 ; i < childs.Count ; i++ )
                {									
					Dictionary<String,String> tempContainer = new Dictionary<String,String> ();											
					XmlNode node = childs.Item(i);					
					
					String pid 					= node.ChildNodes.Item(0).InnerXml;
					
					String title				 = WWW.UnEscapeURL(node.ChildNodes.Item(1).InnerXml);	
					String desc 				 = WWW.UnEscapeURL(node.ChildNodes.Item(2).InnerXml);
					String icon_path			 = WWW.UnEscapeURL(node.ChildNodes.Item(3).InnerXml);
					String package 				 = WWW.UnEscapeURL(node.ChildNodes.Item(4).InnerXml);
					String link_path 			 = WWW.UnEscapeURL(node.ChildNodes.Item(5).InnerXml);
					String mid_ad_path 			 = WWW.UnEscapeURL(node.ChildNodes.Item(6).InnerXml);			
					String land_full_ad_path 	 = WWW.UnEscapeURL(node.ChildNodes.Item(7).InnerXml);
					String port_full_ad_path 	 = WWW.UnEscapeURL(node.ChildNodes.Item(8).InnerXml);		
					String order_cpm 			 = WWW.UnEscapeURL(node.ChildNodes.Item(9).InnerXml);
					String order_mid 			 = WWW.UnEscapeURL(node.ChildNodes.Item(10).InnerXml);
					String order_applist 		 = WWW.UnEscapeURL(node.ChildNodes.Item(11).InnerXml);
					String enable_cpm 			 = WWW.UnEscapeURL(node.ChildNodes.Item(12).InnerXml);
					String enable_mid 			 = WWW.UnEscapeURL(node.ChildNodes.Item(13).InnerXml);
					String enable_applist 		 = WWW.UnEscapeURL(node.ChildNodes.Item(14).InnerXml);
					
					for(int j = 0 ; j < node.ChildNodes.Count ; j++)
					{
						Debug.Log ("-------------------------------------------------------------------XMLData : " + j +" : "+ node.ChildNodes.Item(j).InnerXml );
					}
					
					
					tempContainer["pid"] 				= pid;
					tempContainer["title"] 				= title;
					tempContainer["desc"] 				= desc;
					tempContainer["icon_path"] 			= icon_path;
					tempContainer["package"] 			= package;
					tempContainer["link_path"] 			= link_path;
					tempContainer["mid_ad_path"] 		= mid_ad_path;
					tempContainer["land_full_ad_path"] 	= land_full_ad_path;
					tempContainer["port_full_ad_path"] 	= port_full_ad_path;
					tempContainer["order_cpm"] 			= order_cpm;
					tempContainer["order_mid"] 			= order_mid;
					tempContainer["order_applist"] 		= order_applist;
				
					if(enable_cpm == "Y")	
					{	
						order_cpm_container.Add(tempContainer);
						String isAdCalled = csPlayerSecure.GetInstance().GetString("cpm_IsCalled_"+tempContainer["title"]);	
						
						if(isAdCalled == String.Empty)
						{
							csPlayerSecure.GetInstance().SetString("cpm_IsCalled_"+tempContainer["title"],"false");
						}
					}
					if(enable_mid == "Y")			
					{
						order_mid_container.Add(tempContainer);
						String isAdCalled = csPlayerSecure.GetInstance().GetString("mid_IsCalled_"+tempContainer["title"]);
						if(isAdCalled == String.Empty)
						{
							csPlayerSecure.GetInstance().SetString("mid_IsCalled_"+ tempContainer["title"],"false");
						}
					}						
					if( enable_applist == "Y")
					{
														
						order_applist_container.Add(tempContainer);						
						Debug.Log ("-------------------------------------------------------------------tempContainer : " + tempContainer );
                    }
				} 
			}
			
			
			order_cpm_container.Sort( CompareClass_cpm );
			order_mid_container.Sort( CompareClass_mid );
			order_applist_container.Sort( CompareClass_applist );
						
			mInfoContainer["order_cpm"] 	= order_cpm_container;				
			mInfoContainer["order_mid"] 	= order_mid_container;
			mInfoContainer["order_applist"] = order_applist_container;		
			
			Debug.Log ("-------------------------------------------------------------------order_applist_container : " + order_applist_container.Count );
			
			if(mAdRenderState == AD_RENDER_STATE.AD_RENDER_STATE_LOADING)
			{				
				mAdRenderState = AD_RENDER_STATE.AD_RENDER_STATE_CPM;
			}
			
			mIndexList["order_cpm"] = GetNextAppIdx_cpm();
			mIndexList["order_mid"] = GetNextAppIdx_mid();			
			
			mIsLoadedData = true;
		}		
	}
	

	public void PrintList(String _tag , List<Dictionary<String,String>> _container )
	{
		for(int i = 0 ; i  < _container.Count ; i++ )
		{
			Dictionary<String,String> tempInfo = _container[i];
			String tempStrValue = tempInfo[_tag];
			Debug.Log ("Print List " + _tag +  "  :  " + tempStrValue +"    " + tempInfo["title"]) ;
		}
	}
	
	private static int CompareClass_cpm(Dictionary<String,String> _c1, Dictionary<String,String> _c2)
	{
    	 	String tempStrC1 = _c1["order_cpm"];
	    	String tempStrC2 = _c2["order_cpm"];    	 			
	 		if(int.Parse(tempStrC1) <  int.Parse(tempStrC2))
	 			return 1;
    		if(int.Parse(tempStrC1) >  int.Parse(tempStrC2))
    			return -1;
   		return  0;
	}
	
	private static int CompareClass_mid(Dictionary<String,String> _c1, Dictionary<String,String> _c2)
	{
    	 	String tempStrC1 = _c1["order_mid"];
	    	String tempStrC2 = _c2["order_mid"];    	 			
	 		if(int.Parse(tempStrC1) <  int.Parse(tempStrC2))
	 			return 1;
    		if(int.Parse(tempStrC1) >  int.Parse(tempStrC2))
    			return -1;
   		return  0;
	}

	private static int CompareClass_applist(Dictionary<String,String> _c1, Dictionary<String,String> _c2)
	{
		String tempStrC1 = _c1["order_applist"];
    	String tempStrC2 = _c2["order_applist"];  	 			
 		if(int.Parse(tempStrC1) <  int.Parse(tempStrC2))
 			return 1;
		if(int.Parse(tempStrC1) >  int.Parse(tempStrC2))
			return -1;
  		return  0;
	}
	
   	public void ShowPopupSolrofenADDialog()
   	{
		int idx = 0;
		if(!mIndexList.TryGetValue("order_mid",out idx))
			return ;
		
   		List<Dictionary<String,String>> infoList = null;
   		if(!mInfoContainer.TryGetValue("order_mid",out infoList))
   			return;
   		if(infoList.Count <= 0 )
   			return;

        String prefabPath = string.Empty;
   		if(Screen.height > Screen.width )
			prefabPath = "SolrofenLibRes/Prefabs/PopupSolrofenADDialog_Port";
		else
			prefabPath = "SolrofenLibRes/Prefabs/PopupSolrofenADDialog_Land";
		
		Dictionary<String,String> info = infoList[idx];		
		GameObject parent = Instantiate(Resources.Load(prefabPath, typeof(GameObject))) as GameObject;
		
		csPopupSolrofenADDialog popup = parent.GetComponent<csPopupSolrofenADDialog>();
		popup.SettingData(info);
		
		csPlayerSecure.GetInstance().SetString("mid_IsCalled_"+ info["title"],"true");	
		
		mIndexList["order_mid"] = GetNextAppIdx_mid();	
		
   	}
	
	private int GetNextAppIdx_mid()
	{
		List<Dictionary<String,String>> infoList = mInfoContainer["order_mid"];
		for(int i = 0 ; i  < infoList.Count ; i++ )
		{
			Dictionary<String,String> tempInfo = infoList[i];			
			String isAdCalled = csPlayerSecure.GetInstance().GetString("mid_IsCalled_"+tempInfo["title"]);
			if(isAdCalled == "false")
			{
				return i;
			}
		}
		
		for(int i = 0 ; i  < infoList.Count ; i++ )
		{
			Dictionary<String,String> tempInfo = infoList[i];
			csPlayerSecure.GetInstance().SetString("mid_IsCalled_"+ tempInfo["title"],"false");
		}
		
		return 0;
	}
	
#region Full Screen	
   	public void ShowPopupSolrofenADFull()
   	{
		int idx = 0;
		if(!mIndexList.TryGetValue("order_cpm",out idx))
			return ;
		
   		List<Dictionary<String,String>> infoList = null;
   		if(!mInfoContainer.TryGetValue("order_cpm",out infoList))
   			return;
   		if(infoList.Count <= 0 )
   			return;
   		   
   		String prefabPath = string.Empty;
        if (Screen.height > Screen.width )
            prefabPath = "SolrofenLibRes/Prefabs/PopupSolrofenADFullAD_Port";
        else
            prefabPath = "SolrofenLibRes/Prefabs/PopupSolrofenADFullAD_Land";
		
		Dictionary<String,String> info = infoList[idx];		
		GameObject parent = Instantiate(Resources.Load(prefabPath, typeof(GameObject))) as GameObject;
		
		csPopupFullADController popup = parent.GetComponent<csPopupFullADController>();
		popup.SettingData(info);	
		
		csPlayerSecure.GetInstance().SetString("cpm_IsCalled_"+ info["title"],"true");	
		
		mIndexList["order_cpm"] = GetNextAppIdx_cpm();		
   	}
	
	private int GetNextAppIdx_cpm()
	{
		List<Dictionary<String,String>> infoList = mInfoContainer["order_cpm"];
		
		
		for(int i = 0 ; i  < infoList.Count ; i++ )
		{
			Dictionary<String,String> tempInfo = infoList[i];			
			String isAdCalled = csPlayerSecure.GetInstance().GetString("cpm_IsCalled_"+tempInfo["title"]);
            if (isAdCalled == "false")
            {
				return i;                
            }
		}
		
		for(int i = 0 ; i  < infoList.Count ; i++ )
		{
			Dictionary<String,String> tempInfo = infoList[i];
			csPlayerSecure.GetInstance().SetString("cpm_IsCalled_"+ tempInfo["title"],"false");
		}
			
		return 0;
	}
#endregion
	
	public void ShowpopupSolrofenAdList()
   	{
        String prefabPath = string.Empty;
   		if(Screen.height > Screen.width )
			prefabPath = "SolrofenLibRes/Prefabs/PopupSolrofenADList_Port";
		else
			prefabPath = "SolrofenLibRes/Prefabs/PopupSolrofenADList_Land";
   		
		GameObject parent = Instantiate(Resources.Load(prefabPath, typeof(GameObject))) as GameObject;
		
		csPopupSolrofenAdListController popup = parent.GetComponentInChildren<csPopupSolrofenAdListController>();
		popup.SettingData(mInfoContainer["order_applist"]);
   	}
	
	public void CheckStatusServer_Call(String _ad_pid, String _adtype )
	{		
		String local = GetCurrentLocalLanguage();
		WWWForm form = new WWWForm();		  
	    		
		form.AddField("ad_pid",		_ad_pid 		);	
		form.AddField("ad_type",	_adtype 		);	
		form.AddField("local"  	,	local	 		);			
					
		String checkStatusURL = mSolrofenADServer+"/state/state_call.php";	
						
		WWW www = new WWW(checkStatusURL, form);		
		StartCoroutine( CallResponse(www));		
	}
	
	public void CheckStatusServer_Click(String _ad_pid, String _adtype , System.Action _action = null )
	{		
		
		String local = GetCurrentLocalLanguage();
		WWWForm form = new WWWForm();		  
	    		
		form.AddField("ad_pid",		_ad_pid 		);	
		form.AddField("ad_type",	_adtype 		);	
		form.AddField("local"  	,	local	 		);			
					
		String checkStatusURL = mSolrofenADServer+"/state/state_click.php";
		WWW www = new WWW(checkStatusURL, form);		
		StartCoroutine( CallResponse(www,_action ));					
	}
	
	private IEnumerator CallResponse(WWW _www, System.Action _action = null)
	{
		yield return _www;	
		
		Debug.Log( _www.text) ;
		if( _action != null)
			_action();
    }
	
	public String GetCurrentLocalLanguage()
	{
		string currentLocalLanguage = csPlayerSecure.GetInstance().GetString("CURRENT_LOCAL_LANGUAGE");
		
		if(currentLocalLanguage == string.Empty)
			currentLocalLanguage = "en";
		
		return currentLocalLanguage;
	}
	
	
 #region 외부에서 이입력에 의해서 호출    
   	public void ShowSolrofenAd()
	{
		switch(mAdRenderState)
		{
		case AD_RENDER_STATE.AD_RENDER_STATE_LOADING:
			mAdRenderState = AD_RENDER_STATE.AD_RENDER_STATE_MID;
			break;
		case AD_RENDER_STATE.AD_RENDER_STATE_CPM:						
			ShowPopupSolrofenADFull();
			mAdRenderState = AD_RENDER_STATE.AD_RENDER_STATE_MID;
			break;
		case AD_RENDER_STATE.AD_RENDER_STATE_MID:			
			ShowPopupSolrofenADDialog();
			break;
		case AD_RENDER_STATE.AD_RENDER_STATE_APPLIST:						
			ShowpopupSolrofenAdList();
			break;
		}
    }

	public AD_RENDER_STATE GetAdRenderState()
	{
		return mAdRenderState;
	}

	
	public void SettingLanguage(String _languageCode) 
	{
        if (_languageCode == "KO" || _languageCode == "ko")
        {
            Debug.Log("_languageCode1  : " + _languageCode);
            csPlayerSecure.GetInstance().SetString("CURRENT_LOCAL_LANGUAGE", "kr");
        }
        else if (_languageCode == "ZH" || _languageCode == "zh")
        {
            Debug.Log("_languageCode2  : " + _languageCode);
            csPlayerSecure.GetInstance().SetString("CURRENT_LOCAL_LANGUAGE", "ch");
        }
        else if (_languageCode == "JA" || _languageCode == "ja")
        {
            Debug.Log("_languageCode3  : " + _languageCode);
            csPlayerSecure.GetInstance().SetString("CURRENT_LOCAL_LANGUAGE", "jp");
        }
        else
        {
            Debug.Log("_languageCode4  : " + _languageCode);
            csPlayerSecure.GetInstance().SetString("CURRENT_LOCAL_LANGUAGE", "en");
        }            
	}
	
    public String GetSettingLanguage()
    {
        String language = csPlayerSecure.GetInstance().GetString("CURRENT_LOCAL_LANGUAGE");
        Debug.Log("GetSettingLanguage :" + language);
        return language;
    }

#endregion 
	
}
