/*
 * The value a dropped toy's Number must equal for the placement to count as correct.
 */
using UnityEngine;

public class TestA42ItemInShelf : MonoBehaviour
{
    public int Number;
}
