using UnityEngine;

/// <summary>
/// The chain of pipes the runner goes through. The runner's pipe is the first of the chain.
/// </summary>
public class PipeSystem : MonoBehaviour
{
    public Pipe pipePrefab;
    public int pipeCount;

    private Pipe[] pipes;

    private void Awake()
    {
        pipes = new Pipe[pipeCount];
        for (int i = 0; i < pipes.Length; i++)
        {
            pipes[i] = Instantiate(pipePrefab);
            pipes[i].transform.SetParent(transform, false);
        }
    }

    public Pipe SetupFirstPipe()
    {
        for (int i = 0; i < pipes.Length; i++)
        {
            pipes[i].Generate();
        }
        return AlignWithOrigin();
    }

    /// <summary>
    /// Sends the pipe left behind to the far end of the chain and returns the next one.
    /// </summary>
    public Pipe SetupNextPipe()
    {
        Pipe passed = pipes[0];
        for (int i = 1; i < pipes.Length; i++)
        {
            pipes[i - 1] = pipes[i];
        }
        pipes[pipes.Length - 1] = passed;
        passed.Generate();
        return AlignWithOrigin();
    }

    // The runner's pipe goes to the system's origin and the chain follows it; the system is moved
    // so that the runner, at the world's origin, stands at the start of that pipe.
    private Pipe AlignWithOrigin()
    {
        pipes[0].transform.localPosition = Vector3.zero;
        pipes[0].transform.localRotation = Quaternion.identity;
        for (int i = 1; i < pipes.Length; i++)
        {
            pipes[i].AlignWith(pipes[i - 1]);
        }
        transform.localPosition = new Vector3(0f, -pipes[0].CurveRadius, 0f);
        return pipes[0];
    }
}
