/*
 * Does nothing: its constructor, Start and Update are all empty.
 */
using UnityEngine;

public class ShowAfterTutorial : MonoBehaviour
{
    public ShowAfterTutorial()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
