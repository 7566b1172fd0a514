/*
 * A view holding a shared stop sound clip. OnCreated marks its GameObject to survive scene loads.
 */
using UnityEngine;
using MeldeFen.TK2DEasyBinding.MonoView;
using Assets.Scripts.Fx;

namespace Fx
{
    public class SharedSounds : AbstractMonoView<SharedSounds>
    {
        public AudioClip StopAudioClip;
        
        protected override void OnCreated()
        {
            base.OnCreated();
            DontDestroyOnLoad(gameObject);
        }
        
    }
}
