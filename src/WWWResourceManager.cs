/*
 * Creates and tracks texture loaders by name, each on its own child GameObject, and exposes the
 * last instance that ran Awake as a static singleton. mLoaderList keeps every loader for lookup by
 * name, while mLoadTaskList holds only the current batch. AddLoadTask queues a loader, DoLoadTask
 * starts the batch, and GetTaskProgress averages it.
 */
using UnityEngine;
using System.Collections.Generic;

public class WWWResourceManager: MonoBehaviour {

		protected static WWWResourceManager s_Instance;
		protected List<ResourceLoader> mLoaderList = new List<ResourceLoader>();//一次下载量应该大一点
		protected List<ResourceLoader> mLoadTaskList = new List<ResourceLoader>();//下载进度只计算这个列表里面的不计算mLoaderList里面缓存的资源

	void Awake()
	{
		s_Instance = this;
	}

	public static WWWResourceManager instance
	{
		get{
			return s_Instance;
		}
	}
	


	public ResourceLoader AddLoadTask(string strName,string strUrl)
	{
		
		if(strUrl.Equals(string.Empty))
		{
			return null;
		}
		// A name counts as loaded only once its loader has started. A queued but unstarted name
		// fails this check, so a second loader with the same name is added, and lookups by name
		// return the first one.
		if(IsResourceLoaded(strName)) //资源已经加载返回已经存在的资源
		{
			return GetResourceLoder(strName);
		}

		GameObject obj = new GameObject("_res_"+strName);
		ResourceLoader resLoader = obj.AddComponent( typeof(ResourceLoader )) as ResourceLoader;
		resLoader.resName = strName;
		resLoader.resUrl = strUrl;
		resLoader.transform.parent = transform ;


		mLoaderList.Add(resLoader);
		mLoadTaskList.Add(resLoader);

		
		return resLoader;
	}

	/// <summary>
	/// 执行已经加载的任务
	/// </summary>
	/// <param name="clearTaskList">If set to <c>true</c> clear task list.</param>
	public void DoLoadTask(bool clearTaskList =true)
	{
		foreach ( ResourceLoader loader in mLoadTaskList)
		{
			//还没有加载的重新加载
			//和GetTaskProgress方法配合使用要在加载一次任务后开始计算进度
			if(!loader.IsResourceLoaded())
			{
				loader.Load(); //加载过了就不会加载了
			}
		
		}
		// Clearing empties the batch, after which GetTaskProgress returns 0; pass false to keep
		// measuring progress.
		if(clearTaskList) //根据需要清除当前任务列表
		{
			mLoadTaskList.Clear();
		}
	}

	/// <summary>
	/// 清除挂起的任务
	/// </summary>
	public void ClearTask()
	{
		mLoadTaskList.Clear();
	}
	public float GetTaskProgress()
	{
		float count = mLoadTaskList.Count;
		float progress =0.0f;
		if(count==0) 
		{
			return 0;
		}
		foreach ( ResourceLoader loader in mLoadTaskList)
		{
			progress += loader.GetProgress();
		}
		// Example: three tasks at 1, 0.5 and 0 give 1.5 / 3 = 0.5.
		progress/=count;

		return progress;
	}
	public bool IsResourceLoaded(string strName)
	{
		foreach ( ResourceLoader loader in mLoaderList)
		{
			if(loader!=null)
			{
				if(loader.resName.Equals(strName))
				{
					return loader.IsResourceLoaded();
				}
				
			}
		}
		return false;
	}

	public ResourceLoader GetResourceLoder(string strName)
	{
		foreach ( ResourceLoader loader in mLoaderList)
		{
			if(loader!=null)
			{
				if(loader.resName.Equals(strName))
				{
					return loader;
				}
				
			}
		}

		return null;
	}

}
