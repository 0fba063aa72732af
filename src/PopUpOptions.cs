/*
 * An empty MonoBehaviour on the Options menu; LanguageScroll keeps a reference to it.
 */
using UnityEngine;

public class PopUpOptions : MonoBehaviour {
}
