/*
 * Declares an empty MonoBehaviourGUI subclass that has no members of its own.
 */
using UnityEngine;
using Prime31;


public class VungleGUIManager : MonoBehaviourGUI
{

}
