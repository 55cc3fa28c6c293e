using UnityEngine;

namespace Analytics
{
	
	/// <summary>
	/// Abstract class for MonoBehaviours implementing the singleton pattern.
	/// </summary>
	/// <description>
	/// Implementing this class will let you access any MonoSingleton without the need to instantiate an object.
	/// It also makes invoking coroutines easier.
	/// To implement this class, use MonoSingleton&lt;T&gt; inheritance instead of monoBehaviour.
	/// If no instance of T exists, one is created on a new GameObject that persists across scene loads.
	/// </description>
	/// <typeparam name="T">Any subclass of MonoBehaviour, implementing the singleton pattern.</typeparam>

	public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T s_Instance;
		/// <summary>
		/// Static fields are separate for each T, so each singleton type has its own instance and
		/// flag.
		/// </summary>
		private static bool s_IsDestroyed = false;

		/// <summary>
		/// The instance of type T associated to the singleton.
		/// </summary>
		/// <description>
		/// Make sure that you understand the singleton pattern before using it, especially in regards to MonoBehaviours.
		/// </description>
		public static T Instance
		{
			get
			{
				// After an instance is destroyed, returns null for the rest of the run instead of
				// building a new object during teardown.
				if (s_IsDestroyed)
				{
					return null;
				}

				if (s_Instance == null)
				{
					// An instance already in the scene is reused before a new one is made.
					s_Instance = FindObjectOfType(typeof(T)) as T;
					if (s_Instance == null)
					{
						GameObject go = new GameObject (typeof(T).Name);
						// Only the object created here is kept across scene loads.
						DontDestroyOnLoad (go);
						s_Instance = go.AddComponent(typeof(T)) as T;
					}
				}

				return s_Instance;
			}
		}

		protected virtual void OnDestroy()
		{
			// Unity's overloaded bool is false for an already-destroyed object.
			if (s_Instance)
			{
				Destroy(s_Instance);
			}
			s_Instance = null;
			s_IsDestroyed = true;
		}
	}

}
