/*
 * Records a hero pose on every physics step and plays it back later, together with the sound and
 * dust effects that happened during the recording. record binds the hero's transforms and starts
 * capture. FixedUpdate stores one frame per step while isRecording and advances replay while
 * isShow, and recordAudioEffect and recordSmokeEffect tag effects with the current frame count.
 * showRecordedFlip rebinds the transforms, applies the first frame at once and leaves the rest to
 * FixedUpdate, which calls showRecordedFlipStop on the level manager once the stored frames run
 * out. The enabled recorder is reachable through the static instance field.
 */
using UnityEngine;

// record hero transforms

public class flipRecorder : MonoBehaviour
{
    //static links
    public static flipRecorder instance;
    /// <summary>
    /// Found by scene object name in Awake; replay moves and restarts this one particle system for
    /// each stored dust effect.
    /// </summary>
    private ParticleSystem landingEffect;

    //settings
    public bool resizeFrames;

    //local vars
    public Transform[] heroTransformPart;
    private Vector3[] pelvisPositionRecordedFrames;
    private Quaternion[] pelvisRotationRecordedFrames;
    /// <summary>
    /// Indexed by frame, then slot; column 0 is never written because the pelvis uses the two
    /// arrays above.
    /// </summary>
    private Quaternion[,] rotationRecorded;
    public bool isRecording;
    public bool isShow;
    /// <summary>
    /// Cap on stored frames; once frameCount reaches it, the next FixedUpdate ends the recording
    /// instead of writing.
    /// </summary>
    private int maxFrames = 1000;
    /// <summary>
    /// Number of frames stored so far, which is also the frame index new effects are tagged with
    /// and the replay length.
    /// </summary>
    private int frameCount;
    private int frameCountShow;

    //audio effects 
    private const int maxAudioEffects = 10;
    /// <summary>
    /// Parallel arrays: entry k holds the clip number, recorded frame, audio source index and
    /// volume of the k-th effect. Entries are appended in time order, which replay relies on when
    /// it walks them with a single cursor.
    /// </summary>
    private int[] audioEffectNumber = new int[maxAudioEffects];
    private int[] audioEffectFrame = new int[maxAudioEffects];
    private int[] audioEffectSourceNumber = new int[maxAudioEffects];
    private float[] audioEffectVolume = new float[maxAudioEffects];
    private int audioEffectRecorded;
    private int audioEffectShowed;

    //smoke effects 
    private Vector3[] smokeEffectPosition = new Vector3[2];
    private int[] smokeEffectFrame = new int[2];
    private int smokeEffectRecorded;
    private int smokeEffectShowed;
    //-------------------------------------------------------------------------

    void Awake()
    {
        instance = this;
        pelvisPositionRecordedFrames = new Vector3[maxFrames];
        pelvisRotationRecordedFrames = new Quaternion[maxFrames];
        // 18 matches heroTransformPart's length, which every slot loop uses as its bound.
        rotationRecorded = new Quaternion[maxFrames, 18];
        heroTransformPart = new Transform[18];

        landingEffect = GameObject.Find("landingEffect").GetComponent<ParticleSystem>();
    }

    //-------------------------------------------------------------------------

    void OnDisable()
    {
        instance = null;
    }

    //-------------------------------------------------------------------------

    /// <summary>
    /// Start recording
    /// </summary>
    public void record(Transform[] transformPart)
    {
        // convert hero transform for recorder format
        int bodyPart = 0;
        // Maps 18 recorder slots onto the caller's array, skipping source indices 0, 5 and 9: slot
        // 0 takes index 1, slots 1-3 take 2-4, slots 4-6 take 6-8 and slots 7-17 take 10-20, so
        // transformPart needs at least 21 entries. showRecordedFlip and swapTransformPart repeat
        // the same mapping.
        for (int i = 0; i < heroTransformPart.Length; i++)
        {
            if (i == 0 || i == 4 || i == 7) bodyPart++;
            heroTransformPart[i] = transformPart[bodyPart];
            bodyPart++;
        }

        // Resetting the counters discards the previous recording; the old frame data is simply
        // overwritten as new frames arrive.
        audioEffectRecorded = 0;
        smokeEffectRecorded = 0;
        frameCount = 0;
        isRecording = true;
    }

    //-------------------------------------------------------------------------

    public void showRecordedFlip(Transform[] transformPart)
    {
        //convert hero transform for recorder format
        int bodyPart = 0;
        for (int i = 0; i < heroTransformPart.Length; i++)
        {
            if (i == 0 || i == 4 || i == 7) bodyPart++;
            heroTransformPart[i] = transformPart[bodyPart];
            bodyPart++;
        }

        // Replay always starts from frame 0.
        frameCountShow = 0;

        //start show
        if (frameCountShow < frameCount)
        {
            heroTransformPart[0].position = pelvisPositionRecordedFrames[frameCountShow];
            heroTransformPart[0].rotation = pelvisRotationRecordedFrames[frameCountShow];
            for (int i = 1; i < heroTransformPart.Length; i++) heroTransformPart[i].rotation = rotationRecorded[frameCountShow, i];
            frameCountShow++;
        }

        audioEffectShowed = 0;
        smokeEffectShowed = 0;
        isShow = true;
    }

    //-------------------------------------------------------------------------

    void FixedUpdate()
    {
        if (isRecording)
        {
            if (frameCount < maxFrames)
            {
                //record
                pelvisPositionRecordedFrames[frameCount] = heroTransformPart[0].position;
                pelvisRotationRecordedFrames[frameCount] = heroTransformPart[0].rotation;
                for (int i = 1; i < heroTransformPart.Length; i++) rotationRecorded[frameCount, i] = heroTransformPart[i].rotation;

                //resize frames
                if (resizeFrames && frameCount == 59)
                {
                    for (int i = 0; i <= 29; i++)
                    {
                        pelvisPositionRecordedFrames[i] = pelvisPositionRecordedFrames[i + 30];
                        pelvisRotationRecordedFrames[i] = pelvisRotationRecordedFrames[i + 30];
                        for (int j = 1; j < heroTransformPart.Length; j++) rotationRecorded[i, j] = rotationRecorded[i + 30, j];
                    }

                    frameCount = 29;

                    //shift the recorded effects with the frames, drop those of the dropped frames
                    int kept = 0;
                    // Effects tagged with frames 0-29 belonged to the dropped frames and are
                    // discarded. The rest move to the front and are shifted back, e.g. an effect
                    // at frame 42 moves to 12.
                    for (int i = 0; i < audioEffectRecorded; i++)
                    {
                        if (audioEffectFrame[i] < 30) continue;
                        audioEffectNumber[kept] = audioEffectNumber[i];
                        audioEffectFrame[kept] = audioEffectFrame[i] - 30;
                        audioEffectSourceNumber[kept] = audioEffectSourceNumber[i];
                        audioEffectVolume[kept] = audioEffectVolume[i];
                        kept++;
                    }
                    audioEffectRecorded = kept;

                    kept = 0;
                    for (int i = 0; i < smokeEffectRecorded; i++)
                    {
                        if (smokeEffectFrame[i] < 30) continue;
                        smokeEffectPosition[kept] = smokeEffectPosition[i];
                        smokeEffectFrame[kept] = smokeEffectFrame[i] - 30;
                        kept++;
                    }
                    smokeEffectRecorded = kept;
                }

                //inc frame
                frameCount++;
            }
            else
            {
                isRecording = false;
            }
        }

        // Replay is checked separately from recording, so both can advance in the same step.
        if (isShow)
        {
            if (frameCountShow < frameCount)
            {
                heroTransformPart[0].position = pelvisPositionRecordedFrames[frameCountShow];
                heroTransformPart[0].rotation = pelvisRotationRecordedFrames[frameCountShow];
                for (int i = 1; i < heroTransformPart.Length; i++) heroTransformPart[i].rotation = rotationRecorded[frameCountShow, i];

                //audio effects
                if (audioEffectShowed < audioEffectRecorded && frameCountShow >= audioEffectFrame[audioEffectShowed])
                {
                    levelManager.currentLevelManager.audioSources[audioEffectSourceNumber[audioEffectShowed]].playClip(audioEffectNumber[audioEffectShowed], audioEffectVolume[audioEffectShowed]);
                    audioEffectShowed++;
                }

                //smoke effects 
                if (smokeEffectShowed < smokeEffectRecorded && frameCountShow >= smokeEffectFrame[smokeEffectShowed])
                {
                    // Clearing before the move keeps particles from the previous dust effect from
                    // showing at the new position.
                    landingEffect.Clear();
                    landingEffect.transform.position = smokeEffectPosition[smokeEffectShowed];
                    landingEffect.Play();
                    smokeEffectShowed++;
                }

                //inc frame
                frameCountShow++;
            }
            else
            {
                //stop show
                isShow = false;
                // The hero stays in the last replayed pose; the level manager is told the show has
                // finished.
                levelManager.currentLevelManager.showRecordedFlipStop();
            }
        }
    }

    //-------------------------------------------------------------------------

    public void recordAudioEffect(int numberEffect, float volume, int sourceNumber)
    {
        // Effects reported outside a recording are ignored. The tag is frameCount, the index the
        // next captured frame will take, so replay fires the effect when that frame is applied.
        if (isRecording)
        {
            audioEffectNumber[audioEffectRecorded] = numberEffect;
            audioEffectFrame[audioEffectRecorded] = frameCount;
            audioEffectSourceNumber[audioEffectRecorded] = sourceNumber;
            audioEffectVolume[audioEffectRecorded] = volume;
            audioEffectRecorded++;
        }
    }

    //-------------------------------------------------------------------------
    public void recordSmokeEffect(Vector3 position)
    {
        if (isRecording)
        {
            smokeEffectPosition[smokeEffectRecorded] = position;
            smokeEffectFrame[smokeEffectRecorded] = frameCount;
            smokeEffectRecorded++;
        }
    }
    //-------------------------------------------------------------------------

    public void swapTransformPart(Transform[] transformPart)
    {
        // convert hero transform for recorder format
        int bodyPart = 0;
        // Rebinds the slots with the same mapping as record but leaves every counter alone, so
        // capture or replay carries on with the new transforms.
        for (int i = 0; i < heroTransformPart.Length; i++)
        {
            if (i == 0 || i == 4 || i == 7) bodyPart++;
            heroTransformPart[i] = transformPart[bodyPart];
            bodyPart++;
        }
    }

    //------------------------------------------------------------------------
    public void stopRecording()
    {
        // Stops capture but keeps frameCount, so the frames stored so far remain available to
        // showRecordedFlip.
        isRecording = false;
    }
}
