/*
 * Downloads one texture through Unity's WWW and reports its progress, error and result. Load
 * starts the request once. Completion is picked up by FixedUpdate, which GetProgress also calls
 * directly, so polling progress advances the state between physics steps. Once finished, mFinished
 * stays true and either mLastError or the texture has been set.
 */
using UnityEngine;

public class ResourceLoader : MonoBehaviour {

	/// <summary>
	/// 加载目标类型
	/// </summary>
	protected ResourceFrom mResourceFrom ;

	protected string mUrl = string.Empty;
	protected string mName = string.Empty;
	protected string mTag = string.Empty;
	protected WWW _WWW;
	protected string mLastError =string.Empty;
	protected bool mFinished = false;
	protected Texture2D mTex2D = null;


	public string resUrl
	{
		get{
			return mUrl;
		}
		set{
			mUrl = value;
		}
	}

	public string resName
	{
		get{
			return mName;
		}
		set{
			mName = value;
		}
	}

	public string resTag
	{
		get{
			return mTag;
		}
		set{
			mTag =value;
		}
	}

	public ResourceFrom resFrom
	{
		get{
			return mResourceFrom;
		}
		set{
			mResourceFrom =value ;
		}
	}

	public Texture2D _tex2d
	{
		get{
			return mTex2D;
		}
	}

	/// <summary>
	/// 资源是否读取
	/// </summary>
	/// <returns><c>true</c>, if resource loaded was ised, <c>false</c> otherwise.</returns>
	public bool IsResourceLoaded()
	{

		if(_WWW == null)//保证已经调用过load 函数才开始加载
		{
			return false;
		}

		// True means Load has started the request, not that the download has finished; GetProgress
		// reaching 1 marks the end.
		return true;
	}

	/// <summary>
	/// Gets the Resourece error 
	/// </summary>
	/// <returns>The W ww error.</returns>
	public string GetWWWError()
	{
		return mLastError;
	}

	public float GetProgress()
	{
		FixedUpdate();
		if(mFinished) return 1.0f; //已经结束读
		
		if(_WWW != null)
		{
			// A null or an empty error string both mean no error; an unfinished request that
			// already has an error reports 0.
			if( _WWW.error==null || ( _WWW.error!=null && _WWW.error.Equals(string.Empty)) ) //加载是否出错
			{
				return _WWW.progress;
			}
		}

		return 0;
	}

	private void DoLoad()
	{
		_WWW = new WWW(mUrl);
	}
	
	/// <summary>
	/// Load this instance.
	/// </summary>
	internal bool Load()
	{
		if (_WWW !=null) //如果已经调用过了不用再调用
		{
			return false;
		}
		DoLoad();
		return true;
	}

	void FixedUpdate()
	{
		if(mFinished) return;   //已经读取结束

		if(_WWW != null )
		{
			if(_WWW.isDone) //加载结束
			{
				if(_WWW.error != null && !_WWW.error.Equals(string.Empty)) //加载出错
				{
					mLastError =_WWW.error;
					Debug.Log("error : "+_WWW.error);
					mFinished =true;
				}else
				{
					mTex2D = _WWW.texture;
					mFinished = true;
					// mFinished is already true, so this branch and the anisoLevel setting run
					// only once.
					mTex2D.anisoLevel = 1;
				}

			}
		}

	}
}
