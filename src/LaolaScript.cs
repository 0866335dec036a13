/*
 * Animates a stretchable sprite through three stages, low, mid and high, driven by the Stretch
 * flag that GameScript writes each frame. While stretching, the y scale grows by StretchFactor per
 * second. When a stage threshold is reached, the sprite switches up, the scale resets to 1 and
 * both colliders shift up by that stage's offset. While released, the scale shrinks toward 1 and
 * the stages step down in reverse, each step starting at the lower stage's threshold scale.
 */
using UnityEngine;

public class LaolaScript : MonoBehaviour
{
    public Sprite PackerLow;
    public Sprite PackerMid;
    public Sprite PackerHigh;

    /// <summary>
    /// Scale thresholds at which low turns into mid and mid turns into high.
    /// </summary>
    private float _yScaleSwitchLowMid = 1.46f;
    private float _yScaleSwitchMidHigh = 1.49f;
    /// <summary>
    /// Cap for the high stage; because high is entered at scale 1, this cap keeps it at 1.
    /// </summary>
    private float _yScaleMaxHigh = 1.0f;

    private EdgeCollider2D _edgeCollider;
    private PolygonCollider2D _polyCollider;
    private SpriteRenderer _spriteRenderer;

    private float _colliderYOffsetLow = 0f;
    private float _colliderYOffsetMid = 0.84f;
    private float _colliderYOffsetHigh = 1.57f;

    public float StretchFactor = 0.1f;
    public bool Stretch = false;

    private void Awake()
    {
        _edgeCollider = GetComponent<EdgeCollider2D>();
        _polyCollider = GetComponent<PolygonCollider2D>();
        _spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        var myScale = gameObject.transform.localScale.y;

        if (Stretch)
        {
            // The stage checks are separate ifs, not else-ifs, so a switch cascades within one
            // frame: after low becomes mid at scale 1, the mid block runs immediately and grows
            // the scale once more.
            if (_spriteRenderer.sprite == PackerLow)
            {
                if (myScale >= _yScaleSwitchLowMid)
                {
                    _spriteRenderer.sprite = PackerMid;
                    myScale = 1;

                    _edgeCollider.offset = new Vector2(0, _colliderYOffsetMid);
                    _polyCollider.offset = new Vector2(0, _colliderYOffsetMid);
                }
                else
                {
                    // With StretchFactor 0.1, growing from scale 1 to 1.46 takes about 4.6 seconds
                    // of holding.
                    myScale += StretchFactor * Time.deltaTime;
                }
            }
            if (_spriteRenderer.sprite == PackerMid)
            {
                if (myScale >= _yScaleSwitchMidHigh)
                {
                    _spriteRenderer.sprite = PackerHigh;
                    myScale = 1;

                    _edgeCollider.offset = new Vector2(0, _colliderYOffsetHigh);
                    _polyCollider.offset = new Vector2(0, _colliderYOffsetHigh);
                }
                else
                {
                    myScale += StretchFactor * Time.deltaTime;
                }
            }
            if (_spriteRenderer.sprite == PackerHigh)
            {
                if (myScale < _yScaleMaxHigh)
                {
                    myScale += StretchFactor * Time.deltaTime;
                    myScale = Mathf.Min(myScale, _yScaleMaxHigh);
                }
            }
        }
        else
        {
            if (_spriteRenderer.sprite == PackerHigh)
            {
                // On release, high steps down to mid at scale 1.49, the mid threshold, and the mid
                // block below then starts shrinking it in the same frame.
                if (myScale <= 1)
                {
                    _spriteRenderer.sprite = PackerMid;
                    myScale = _yScaleSwitchMidHigh;

                    _edgeCollider.offset = new Vector2(0, _colliderYOffsetMid);
                    _polyCollider.offset = new Vector2(0, _colliderYOffsetMid);
                }
                else
                {
                    myScale -= StretchFactor * Time.deltaTime;
                    myScale = Mathf.Max(myScale, 1);
                }
            }

            if (_spriteRenderer.sprite == PackerMid)
            {
                if (myScale <= 1)
                {
                    _spriteRenderer.sprite = PackerLow;
                    // Stepping down to low sets the scale to 1.46, the low threshold, and the low
                    // block below then begins shrinking it toward 1.
                    myScale = _yScaleSwitchLowMid;

                    _edgeCollider.offset = new Vector2(0, _colliderYOffsetLow);
                    _polyCollider.offset = new Vector2(0, _colliderYOffsetLow);
                }
                else
                {
                    myScale -= StretchFactor * Time.deltaTime;
                    myScale = Mathf.Max(myScale, 1);
                }
            }
            if (_spriteRenderer.sprite == PackerLow)
            {
                if (myScale > 1)
                {
                    myScale -= StretchFactor * Time.deltaTime;
                    myScale = Mathf.Max(myScale, 1);
                }
            }
        }


        // Writes the scale back once per frame, with x and z always set to 1.
        gameObject.transform.localScale = new Vector3(1.0f, myScale, 1.0f);
    }
}
