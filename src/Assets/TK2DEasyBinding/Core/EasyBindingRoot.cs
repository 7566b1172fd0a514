/*
 * Marker component with no fields or behaviour of its own.
 */
using UnityEngine;

namespace Assets.TK2DEasyBinding.Core
{
    public class EasyBindingRoot : MonoBehaviour
    {

    }
}
