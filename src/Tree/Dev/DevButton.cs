/*
 * Labels a debug button and hooks the given action to its click; each Init call adds another
 * subscription.
 */
using System;
using Items.Common;
using tk2dUI;
using UnityEngine;

namespace Tree.Dev
{
    public class DevButton : ItemController
    {
        public tk2dUIItem UIItem;
        public tk2dTextMesh TextMesh;
        
        public void Init(string title, Action action)
        {
            TextMesh.text = title;
            UIItem.OnClick += action;
        }
    }
}
