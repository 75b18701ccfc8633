/*
 * Loads a mini-game scene additively, finds its tagged root MiniGame, and swaps visibility between
 * that scene and a list of main-scene objects. Init must run first, and its coroutine must finish
 * before OpenScene or CloseScene, because both use the scene and mini-game it stores. OpenScene
 * hides the main objects, raises OnMainSceneClosed, shows the mini-game scene and calls its Open.
 * CloseScene reverses this and raises OnMainSceneOpened. m_IsOpened makes a repeated open or close
 * call do nothing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ValnoVik
{
	internal class MiniGameManager : MonoBehaviour
	{
		public delegate void MiniGameDelegate();

		public static event MiniGameDelegate OnMainSceneOpened;
		public static event MiniGameDelegate OnMainSceneClosed;

		[SerializeField]
		bool m_DisableCamera;

		[SerializeField]
		GameObject[] m_SceneObjects;

		OBTAVEL.Scenes m_GameSceneName;
		bool m_IsOpened;

		/// <summary>
		/// Set once the scene has loaded. A later Init call starts the coroutine again, but it
		/// skips loading, so the first mini-game and its parameters stay.
		/// </summary>
		bool m_IsInited;

		Scene m_TempScene;
		Scene m_MainScene;
		MiniGame m_CurrentMiniGame;

		Camera m_MainCamera;

		Object m_Lock = new Object();

		public bool isOpened
		{
			get
			{
				return m_IsOpened;
			}
		}
		

		public void Init(OBTAVEL.Scenes miniGame, Params parameters = null)
		{
			m_GameSceneName = miniGame;

			// Captured at Init, so CloseScene re-enables the camera that was tagged main at that
			// moment, not whichever is main later.
			m_MainCamera = Camera.main;

			StartCoroutine(InitScene(m_GameSceneName, parameters));
		}

		IEnumerator InitScene(OBTAVEL.Scenes scene, Params parameters = null)
		{
			if (!m_IsInited)
			{
				AsyncOperation sceneLoading = SceneManager.LoadSceneAsync(scene.ToString(), LoadSceneMode.Additive);
				while (!sceneLoading.isDone)
				{
					yield return null;
				}

				m_TempScene = SceneManager.GetSceneByName(scene.ToString());
				GameObject[] sceneObjects = m_TempScene.GetRootGameObjects();

				m_CurrentMiniGame = GetMiniGame(sceneObjects);
				m_CurrentMiniGame.Init(this, parameters);
				// The loaded scene's root objects start hidden until OpenScene. The instance check
				// in DisableGameObjects skips this manager's own object if it is among them.
				DisableGameObjects(sceneObjects);

				m_MainScene = gameObject.scene;

				m_IsInited = true;
			}
		}

		public virtual void OpenScene()
		{
			lock (m_Lock)
			{
				if (!m_IsOpened)
				{
					m_IsOpened = true;

					if (m_DisableCamera)
					{
						m_MainCamera.enabled = false;
					}

					DisableGameObjects(m_SceneObjects);

					if (OnMainSceneClosed != null)
					{
						OnMainSceneClosed();
					}

					EnableGameObjects(m_TempScene);

					m_CurrentMiniGame.Open();
				}
			}
		}

		public virtual void CloseScene()
		{
			lock (m_Lock)
			{
				if (m_IsOpened)
				{
					m_IsOpened = false;

					DisableGameObjects(m_TempScene.GetRootGameObjects());

					if (OnMainSceneOpened != null)
					{
						OnMainSceneOpened();
					}

					EnableGameObjects(m_SceneObjects);

					if (m_DisableCamera)
					{
						m_MainCamera.enabled = true;
					}
				}
			}
		}

		/// <summary>
		/// Returns the MiniGame component on the first root object tagged MiniGame, or null when no
		/// root object has that tag.
		/// </summary>
		MiniGame GetMiniGame(GameObject[] objects)
		{
			for (int i = 0; i < objects.Length; i++)
			{
				if (objects[i].CompareTag("MiniGame"))
				{
					return objects[i].GetComponent<MiniGame>();
				}
			}

			return null;
		}

		void DisableGameObjects(GameObject[] objects)
		{
			for (int i = 0; i < objects.Length; i++)
			{
				if (objects[i].GetInstanceID() != gameObject.GetInstanceID())
				{
					objects[i].SetActive(false);
				}
			}
		}

		void EnableGameObjects(Scene scene)
		{
			GameObject[] rootObjects = scene.GetRootGameObjects();
			for (int i = 0; i < rootObjects.Length; i++)
			{
				if (rootObjects[i] != gameObject)
				{
					rootObjects[i].SetActive(true);
				}
			}
		}

		void EnableGameObjects(GameObject[] objects)
		{
			for (int i = 0; i < objects.Length; i++)
			{
				objects[i].SetActive(true);
			}
		}
	}
}
