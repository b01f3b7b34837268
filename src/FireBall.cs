using UnityEngine;

/// <summary>
/// This script can attach to a FireBall prefab and animate it to create a fireball effect.
/// </summary>

public class FireBall : MonoBehaviour
{
    public GameObject firePart;
    public ParticleEmitter innerCore;
    public ParticleEmitter outerCore;
    public Light lightSource;
    public ParticleEmitter smoke;

    public float animationLengthInSeconds = 0.0f;

    private float[] _keyFrameTimes = new float[4];
    private FlameAnimationKey _currentKey;

    void Start()
    {
        gameObject.SetActiveRecursively(true);
        play();
    }

    void Update()
    {
        if ((int)_currentKey > 3)
            stop();

        // A stage runs every frame until its key time passes, so the kThrow offset is added on
        // each frame, not once.
        if (((int)_currentKey < 3) && (_keyFrameTimes[(int)_currentKey] >= Time.time))
        {
            Vector3 pos = gameObject.transform.localPosition;
            Vector3 scale = gameObject.transform.localScale;
            switch (_currentKey)
            {
                case FlameAnimationKey.kThrow:
                    // move the flame plane back to the center.
                    gameObject.transform.localPosition = new Vector3(pos.x + (0.14f * scale.x), pos.y - (0.09f * scale.y), pos.z);
                    break;
                case FlameAnimationKey.kBlast:
                    gameObject.transform.localRotation = Quaternion.AngleAxis(0, new Vector3(0, 0, 1));
                    break;
                case FlameAnimationKey.kSmoke:
                    _stopFire();
                    break;
                default:
                    stop();
                    break;
            }
        }
        else
            _currentKey++;
    }

    public void play()
    {
        // Standard rotation so the flame starts out in the direction it should be heading in.
        gameObject.transform.localRotation = Quaternion.AngleAxis(45, new Vector3(0, 0, 1));

        gameObject.SetActiveRecursively(true);
        _currentKey = FlameAnimationKey.kThrow;
        // The stages split the length 20/20/60 percent: with 10 seconds, they end 2, 4 and 10
        // seconds after play().
        _keyFrameTimes[0] = Time.time + animationLengthInSeconds * 0.2f;
        _keyFrameTimes[1] = _keyFrameTimes[0] + (animationLengthInSeconds * 0.2f);
        _keyFrameTimes[2] = _keyFrameTimes[1] + (animationLengthInSeconds * 0.6f);
        _keyFrameTimes[3] = Time.time + animationLengthInSeconds; // <- Smoke time.
    }

    private void _stopFire()
    {
        innerCore.emit = false;
        outerCore.emit = false;
        lightSource.enabled = false;
    }

    private void _stopSmoke()
    {
        smoke.emit = false;
    }

    public void stop()
    {
        // Emission and light are switched off before the object is hidden and destroyed.
        _stopFire();
        _stopSmoke();
        gameObject.SetActiveRecursively(false);

        // Destroy this object, as it was created simply to fire off a fireball.
        Destroy(gameObject);
    }
}

public enum FlameAnimationKey { kThrow, kBlast, kSmoke }
