/*
 * On-screen button item. Init sets its title and adds the given action to its click handlers, so
 * each call adds another.
 */
using Items.Common;
using System;

namespace MeldeFen.Match3.Code.Mock._2018
{
    /// <summary>
    /// Контроллер кнопки на экране
    /// </summary>
    public class MechanicTool : ItemController
	{
		public tk2dTextMesh Title;
		public tk2dUIItem UIItem;

		public void Init(string title, Action action)
		{
			Title.text = title;
			UIItem.OnClick += action;
		}
	}
}
