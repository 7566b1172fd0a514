/*
 * Holds one quest's data and reads its progress from the saved QuestStates map, where Key maps to
 * the current step index. It also syncs objects under a named child root. Requested names that are
 * already present are kept, other children fade out and are destroyed, and missing ones are
 * instantiated from Node's prefabs.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts;
using DG.Tweening;
using Gamelogic.Extensions;
using Tree.Code.Tasks;
using Tree.Nodes.Quests;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Tree.Tasks
{
    public class QuestDef
    {
        public string Key;
        public AbstractQuestNode Node;
        public List<QuestStepDef> Defs;
        public string AlterRoomKey;
        public string FloorIndex;

        /// <summary>
        /// A missing key and state 0 both count as not started.
        /// </summary>
        public bool IsStarted => State.StateHolder.Instance.Save.TreeState.QuestStates.TryGetValue(Key, out var state) && state > 0;

        /// <summary>
        /// Reads the state without TryGetValue, so a missing key throws, and state 0 gives index
        /// -1.
        /// </summary>
        public QuestStepDef PrevStep => Defs[State.StateHolder.Instance.Save.TreeState.QuestStates[Key] - 1];
        public QuestStepDef CurrentStep
        {
            get
            {
                // A missing key leaves state at 0, so an unsaved quest reports its first step;
                // state equal to Defs.Count indexes past the end.
                State.StateHolder.Instance.Save.TreeState.QuestStates.TryGetValue(Key, out var state);
                MonoBehaviour.print("state: " + state);
                return Defs[state];
            }
                
        }

        public void AttachQuestObjectsToCenter(params string[] prefabs)
        {
            AttachQuestObjects(
                "QuestObjectsInCenter",
                GameObject.Find("QuestObjectsRoot").transform,
                new Vector3(0, 0, -20),
                prefabs);
        }
        
        /// <summary>
        /// Returns the DOTween sequence so callers can chain it; objects appear after delay
        /// seconds.
        /// </summary>
        public Sequence AttachQuestObjectsToCenter(float delay,params string[] prefabs)
        {
            return DOTween.Sequence()
                .AppendInterval(delay)
                .AppendCallback(() => AttachQuestObjectsToCenter(prefabs));
        }

        public void AttachQuestObjects(Transform goodRoot, params string[] prefabs)
        {
            AttachQuestObjects("QuestObjects", goodRoot, null, prefabs);
        }
        
        private void AttachQuestObjects(string rootName, Transform goodRoot, Vector3? initPos, params string[] prefabNames)
        {
            var root = goodRoot.Find(rootName);

            if (root == null)
            {
                var o = new GameObject(rootName);
                                
                o.transform.SetParent(goodRoot);
                root = o.transform;
            }
            
            var attached = new List<string>();
            var toRemove = new List<Transform>();
            
            for(var i = 0; i < root.childCount; i++)
            {
                var go = root.GetChild(i);

                toRemove.Add(go);
            }

            // Matching is by prefix. "Crowbar(Clone)" matches "Crowbar", and a requested "Medal"
            // also keeps an existing "MedalOnPicture" child.
            foreach (Transform r in root)
            {
                foreach (var p in prefabNames)
                {
                    if (r.name.StartsWith(p))
                    {
                        attached.Add(p);
                        toRemove.Remove(r);
                    }
                }
            }

            foreach (var tr in toRemove)
            {
                var child = tr;
                
                // child captures this iteration's transform for the closure, and destruction waits
                // until the fade tween is killed.
                Constants.FancyFadeUp(tr, 0f, 0.5f)
                    .OnKill(() =>
                    {
                        Object.Destroy(child.gameObject);
                    });
            }
            
            root.ResetLocalPosition();

            foreach (var p in prefabNames)
            {
                if(attached.Contains(p))
                    continue;
                
                AttachQuestObject(p, root, initPos);
            }
        }

        private void AttachQuestObject(string prefabName, Transform root, Vector3? initPos)
        {
            // Node.FindByName supplies the prefab. The z value is set to -4 first, and initPos,
            // when given, replaces the whole local position, z included.
            var qo = Object.Instantiate(Node.FindByName(prefabName), root);
            qo.transform.SetLocalZ(-4f);
            
            if (initPos != null)
            {
                qo.transform.localPosition = initPos.Value;
            }
                
            Constants.ShakeScaleBounce(qo);
        }
    }
}
