/*
 * Releasing Space starts 100 tween chains on tr. Each chain keeps moving it back and forth across
 * x = 0.
 */
using DG.Tweening;
using UnityEngine;

public class TestTween : MonoBehaviour
{
    public Transform            tr;
    
    void Start()
    {
    }

    void Update()
    {
        if(Input.GetKeyUp(KeyCode.Space))
        {
            for(int i = 0; i < 100; ++i)
                StartTween();
        }
    }

    void StartTween()
    {
        var pos = tr.localPosition;
        // Moves 50 units toward the other side of 0. From x = 0 it goes to 50, and from 50 back to
        // 0.
        pos.x += 50 * (pos.x > 0 ? -1 : 1)  ;
        // Restarting on completion means each chain never ends.
        tr.DOLocalMove(pos, 0.5f).OnComplete(StartTween);
    }
    
    void SetValue(Vector3 value)
    {
        tr.localPosition = value;
    }

    Vector3 GetValue()
    {
        return tr.localPosition;
    }
}
