/*
 * Lists enemy controllers as UI items bound to M3UIView.Enemies. Each item is labelled with the
 * enemy's maximum health and pictured by its Sprite1 child. A click lets a color-weak enemy react,
 * then repaints that item's color sprite.
 */
using Assets.TK2DEasyBinding.Bindings;
using MeldeFen.Match3.Code;
using MeldeFen.Match3.Code.Control;
using MeldeFen.M3Line.Code;
using MeldeFen.TK2DEasyBinding.MonoView;
using UnityEngine;
using UnityEngine.UI;
using System.Linq.Expressions;
using MeldeFen.Match3.Code.M3Line.Code;
using Gamelogic.Extensions;

public class EnemyWrappedItems : MyWrappedItems<EnemyController>
{
    Expression<System.Func<object>> _pathExpression = () => M3UIView.Enemies;
    public EnemyWrappedItems()
        : base()
    {
    }
    protected override Expression<System.Func<object>> PathExpression{get{return _pathExpression;}}
  protected override string GetTextByTarget(EnemyController key)
  {
      return key.MaxHealth.ToString();
  }

  protected override GameObject GetGOByTarget(EnemyController key)
  {
      return key.transform.Find("Sprite1").gameObject;
  }

    protected override void OnClick(tk2dOnClickBinding binding, GameObject go, EnemyController key)
    {
        // Clicks on enemies of any other type do nothing.
        var colorEnemy = key as ColorWeakEnemy;
        if (colorEnemy == null)
            return;
        colorEnemy.OnClickInUI();
        // Color is read after OnClickInUI, so the sprite shows whatever value that call leaves.
        // The path goes through the copy of Sprite1 under the item, which carries Unity's (Clone)
        // suffix.
        binding.gameObject.transform.Find("Sprite1(Clone)/ColorSprite").GetComponent<tk2dBaseSprite>().SetSprite(LineControl.Instance.GetSpriteNameByColor(colorEnemy.Color));
        Singleton<M3Core>.Instance.UIController.OnChange();
    }
}
