/*
 * Draws a jagged lightning bolt with a LineRenderer from this object to its target, and redraws
 * the points every deltaTime seconds so the bolt flickers. It starts itself in Start. When the
 * target is gone, Update stops it, which hides the line and clears the target.
 */
using UnityEngine;
using Gameplay;
using Parameter;

public class Lighting : AnimationController {

    public Vector3 targetPosition = Vector3.zero;

    private LineRenderer lineRenderer;
    private float countTime;
    private int size = 9;

    public float deltaTime = 0.06f;
    public float amplitude = 0.05f;

    private bool isActive = false;
    private void Awake()
    {
        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.SetVertexCount(size);
        // Order -1 draws the bolt behind anything on the Explosion layer at order 0 or higher.
        lineRenderer.sortingLayerName = "Explosion";
        lineRenderer.sortingOrder = -1;
    }

    private void Start()
    {
        Run();        
    }
    // Update is called once per frame
    void Update () {
        if (!isRunning)
        {
            return;
        }
        if (null == target)
        {
            Stop();
            return;
        }

        countTime += Time.deltaTime;

        if (countTime > deltaTime)
        {
            
            float distance = Vector3.Distance(transform.position, target.transform.position);
            // Amplitude scales with distance, so the distance cancels out of the point count:
            // distance / (3 × 0.04 × distance) ≈ 8.33, cast to 8, plus 1 gives 9 points for any
            // non-zero distance.
            amplitude = 0.04f * distance;
            size = (int)(distance / (3 *amplitude)) + 1;
            lineRenderer.SetVertexCount(size);
            countTime = 0;
            targetPosition = target.transform.position;
            lineRenderer.SetPosition(0, transform.position);

            for (int i = 1; i < size - 1; i++)
            {
                Vector3 temp = this.transform.position + (float)i * (targetPosition - transform.position) / (float)(size - 1);
                float multiple = 1;
                // Jitter grows toward the middle of the bolt. With 9 points, i runs from 1 to 7
                // and gives 1, 2, 3, 4, 4, 3, 2; the integer division 9 / 4 = 2 then scales these
                // to 0.5 up to 2.
                if (i <= (size - 1) / 2)
                {
                    multiple = i;
                }
                else
                {
                    multiple = size - i;
                }
                multiple /= size / 4;
                lineRenderer.SetPosition(i, temp + multiple * RandomPosition(amplitude));
            }
            // The end point jitters at half amplitude around the target, while the first point
            // stays fixed on this object.
            lineRenderer.SetPosition(size - 1, targetPosition + RandomPosition(amplitude / 2));
        }
    }

    private Vector3 RandomPosition(float amplitude)
    {
        // Varies the amplitude by up to half either way, then offsets only x and y, keeping the
        // bolt in the 2D plane.
        amplitude += Random.Range(-amplitude * 0.5f, amplitude * 0.5f);
        return new Vector3(Random.Range(-amplitude, amplitude), Random.Range(-amplitude, amplitude), 0);
    }

    public override void Run()
    {
        base.Run();
        lineRenderer.enabled = true;
    }
    public override void Stop()
    {
        base.Stop();
        lineRenderer.enabled = false;
        target = null;
    }
}
