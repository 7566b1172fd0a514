/*
 * Reveals the attached TMP text one character at a time whenever its string changes. Update
 * compares the text with a cached copy. On a change it stops the running reveal, clears
 * TeletypeDone and starts RunTeletype, which raises maxVisibleCharacters every 0.025 seconds and
 * sets TeletypeDone once every character shows.
 */
using System.Collections;
using TMPro;
using UnityEngine;

namespace Tree
{
    public class MyTeleType : MonoBehaviour
    {
        private TMP_Text m_textMeshPro;
        private string _cachedText = string.Empty;
        private float _seconds = 0.025f;
        public bool TeletypeDone = false;

        private void Awake()
        {
            m_textMeshPro = GetComponent<TMP_Text>();
        }

        private void Update()
        {
            // A changed string is seen on the next frame, so any assignment to the text starts a
            // new reveal in place of the running one.
            if (!_cachedText.Equals(m_textMeshPro.text))
            {
                StopAllCoroutines();
                TeletypeDone = false;
                StartCoroutine(RunTeletype());
                _cachedText = m_textMeshPro.text;
            }
        }

        private IEnumerator RunTeletype()
        {          
            // Rebuilding the mesh first makes textInfo.characterCount count the new string rather
            // than the previous one.
            m_textMeshPro.ForceMeshUpdate();

            int totalVisibleCharacters = m_textMeshPro.textInfo.characterCount;
            int counter = 0;
         
            while (true)
            {
                // counter never passes the total, so this equals counter. With three characters it
                // shows 0, 1, 2 and 3, then stops after three waits. An empty string finishes at
                // once.
                int visibleCount = counter % (totalVisibleCharacters + 1);
                m_textMeshPro.maxVisibleCharacters = visibleCount; 
                if (visibleCount >= totalVisibleCharacters)
                {
                    TeletypeDone = true;
                    break;
                }

                counter += 1;
               
                yield return new WaitForSeconds(_seconds);
            }
        }

        public void SpeedUp()
        {

        }
    }
}
