/*
 * Base for components that place items on a given pipe.
 */
using UnityEngine;

public abstract class PipeItemGenerator : MonoBehaviour
{
    public abstract void GenerateItems(Pipe pipe);
}
