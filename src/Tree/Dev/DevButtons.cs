/*
 * Item list controller specialised to DevButton entries, adding no members of its own.
 */
using Items.Common;
using tk2dUI;
using UnityEngine;

namespace Tree.Dev
{
    public class DevButtons : ItemsController<DevButton>
    {

    }
}
