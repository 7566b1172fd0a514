/*
 * Two persistent helpers. AbstractViewHolder extends the holder base so that a freshly
 * instantiated view is registered as an EasyBinding root, and registered again after later scene
 * loads. Fader owns a black sprite and uses DOTween sequences to fade it in and out, optionally
 * running an action at full black. LoadScene chains a fade to black, an asynchronous scene load
 * and a fade back out.
 */
using UnityEngine;
using PathologicalGames;
using MeldeFen.TK2DEasyBinding.MonoView;
using UnityEngine.SceneManagement;
using Assets.TK2DEasyBinding.Core;
using DG.Tweening;

namespace Fx
{
    public abstract class AbstractViewHolder<T> : AbstractHolder<T> where T : Component
    {
        protected override void OnSetupDone()
        {
            Assets.TK2DEasyBinding.Core.EasySingleton<EasyBinding>.Instance.AddRoot(_childTransform.gameObject);

            // The handler is subscribed once per setup, so the root is re-added after every later
            // scene load as well.
            SceneManager.sceneLoaded += delegate (Scene arg0, LoadSceneMode mode)
            {
                Assets.TK2DEasyBinding.Core.EasySingleton<EasyBinding>.Instance.AddRoot(_childTransform.gameObject);
            };
        }

    }

    public class Fader : MonoBehaviour
    {
        private const float LongDuration = 5.0f;
        private const float ShortDuration = 0.2f;
        private static Fader _instance;
        private Transform _blackSpriteTransform; 

        public static Fader Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType(typeof(Fader)) as Fader;
                    if (_instance == null)
                    {
                        _instance = new GameObject("[Fader]").AddComponent<Fader>();

                    }
                }
                return _instance;
            }
        }

        private void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }
            else if (_instance != this)
            {
                // Unlike the holder base, only the duplicate component is destroyed, not its
                // GameObject.
                Destroy(this);
                return;
            }
            Setup();
        }

        private void Setup()
        {
            if (_blackSpriteTransform == null)
            {
                _blackSpriteTransform = transform.Find("BlackView");
            }
            if (_blackSpriteTransform == null)
            {
                GameObject generated = Instantiate(Resources.Load("Core/BlackView")) as GameObject;
                generated.name = "BlackView";
                _blackSpriteTransform = generated.transform;
                generated.transform.parent = transform;
            }
            
            // The black view starts hidden, and FadeInOut activates it.
            _blackSpriteTransform.gameObject.SetActive(false);
            
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// Passes skipOut so the screen stays black after the action; FadeOut must be called to
        /// clear it.
        /// </summary>
        public void FadeIn(System.Action action, float duration = ShortDuration)
        {
            FadeInOut(action, duration, true);
        }

        public void FadeOut()
        {
            tk2dBaseSprite sprite = _blackSpriteTransform.GetComponent<tk2dBaseSprite>();
            var seq = DG.Tweening.DOTween.Sequence();
            // Waits 0.1 s, then fades alpha to 0 over 0.2 s. The sprite is deactivated when the
            // sequence is killed, which DOTween does on completion by default.
            seq.SetDelay(0.1f);
            seq.Append(sprite.DOFade(0f, ShortDuration));
            seq.OnKill(() =>
            {
                _blackSpriteTransform.gameObject.SetActive(false);
            });
        }

        public void FadeInOut(System.Action action, float duration = ShortDuration, bool skipOut = false)
        {
            var seq = DG.Tweening.DOTween.Sequence();
            _blackSpriteTransform.gameObject.SetActive(true);
            tk2dBaseSprite sprite = _blackSpriteTransform.GetComponent<tk2dBaseSprite>();
            // Alpha is reset to 0 so each fade starts from transparent, even if a previous fade
            // left the sprite black.
            var color = sprite.color;
            color.a = 0f;
            sprite.color = color;
            // The action runs at full black, between the fade in and the optional fade out. With
            // the default 0.2 s duration, the whole cycle takes 0.4 s.
            seq.Append(sprite.DOFade(1f, duration).OnComplete(() =>
            {
                if (action != null)
                {
                    action();
                }
            }));
            if (!skipOut)
            {
                seq.Append(sprite.DOFade(0f, duration));
            }
            
            seq.OnKill(() =>
            {
                // With skipOut set, the sprite is left active and black.
                if (!skipOut)
                {
                    _blackSpriteTransform.gameObject.SetActive(false);
                }
            });
        }

        public void LoadScene(string sceneName, System.Action callback = null)
        {
            FadeIn(() =>
            {
                if(callback != null)
                {
                    callback();
                }
                // The callback runs before loading starts, while the screen is still black.
                StartCoroutine(LoadSceneCoroutine(sceneName));
            });
        }

        System.Collections.IEnumerator LoadSceneCoroutine(string sceneName)
        {
            AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);

            // Polls once per frame until loading completes, then fades the screen back out.
            while (!async.isDone)
            {
                yield return null;
            }
            FadeOut();
        }

    }
}
