using System.Collections;
using UnityEngine;

/// <summary>
/// A calming minigame the selector can launch; raises MiniGameOverEvent when it ends.
/// </summary>
public abstract class MiniGame : MonoBehaviour
{
    public GameEvent MiniGameOverEvent;

    public abstract IEnumerator Play();
}
