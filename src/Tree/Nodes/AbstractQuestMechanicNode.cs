/*
 * Gives each derived class T a lazily created singleton. Instance first looks for a T in the
 * scene. If none is found, it instantiates a Resources prefab named after T and takes the T
 * component from it. If either step fails, it logs an error and returns null. The static field is
 * separate for each T.
 */
using System;
using UnityEngine;
using Tree.Nodes.Quests;

namespace Tree.Nodes
{
	public abstract class AbstractQuestMechanicNode<T> : AbstractQuestNode where T : AbstractQuestNode
	{
		private static T _instance;
		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					var currentViewName = typeof(T).Name;
					_instance = FindObjectOfType(typeof(T)) as T;
					if (_instance == null)
					{
						var name = string.Format("[{0}]*mono", currentViewName);
						UnityEngine.Object res = null;
						
						if(res == null)
						{
							res = Resources.Load(currentViewName);
						}
						
						if (res == null)
						{
							Debug.LogError("No such view in Resources directory: " + currentViewName);
							return null;
						}
						
						var go = (GameObject)Instantiate(res);
						go.name = name;
						_instance = go.GetComponent<T>();
						
						if (_instance == null)
						{
							Debug.LogError("No ViewHandler component attached to the view: " + currentViewName);
							return null;
						}
					}					
				}
				
				return _instance;
			}
		}
	}
}
