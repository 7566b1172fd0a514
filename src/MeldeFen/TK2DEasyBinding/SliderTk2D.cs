using UnityEngine;

namespace MeldeFen.TK2DEasyBinding
{
    /// <summary>
    /// A bar that fills upwards. The prefab shows it full: the fill sprites are stretched to
    /// Progress of their full height from their anchor at the bottom, and Top (a child of the
    /// slider) moves from the slider's origin up to where the prefab put it.
    /// </summary>
    public class SliderTk2D : MonoBehaviour
    {
        public tk2dSprite Top;
        public tk2dSprite[] SpritesToCull;

        private float _progress = 1f;
        private bool _fullSizeRead;
        private Vector3 _topFullPosition;
        private Vector3[] _fullScales;

        public float Progress
        {
            get { return _progress; }
            set
            {
                _progress = Mathf.Clamp01(value);
                UpdateView();
            }
        }

        private void UpdateView()
        {
            ReadFullSize();
            for (var i = 0; i < SpritesToCull.Length; i++)
            {
                var scale = _fullScales[i];
                scale.y *= _progress;
                SpritesToCull[i].scale = scale;
            }
            var position = _topFullPosition;
            position.y *= _progress;
            Top.transform.localPosition = position;
        }

        private void ReadFullSize()
        {
            if (_fullSizeRead)
                return;
            _fullSizeRead = true;
            _topFullPosition = Top.transform.localPosition;
            _fullScales = new Vector3[SpritesToCull.Length];
            for (var i = 0; i < SpritesToCull.Length; i++)
                _fullScales[i] = SpritesToCull[i].scale;
        }
    }
}
