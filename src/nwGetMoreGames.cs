/*
 * A component with no members, added to the menu's moreGames object.
 */
using UnityEngine;

public class nwGetMoreGames : MonoBehaviour
{
}
