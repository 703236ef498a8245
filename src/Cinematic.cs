/*
 * Plays the level intro camera animation from a spawn point picked by the current level, fades out
 * when the clip ends and shows the instructions once it has run past its end or has been skipped.
 */
using UnityEngine;

public class Cinematic : MonoBehaviour {

    public string[] places;
    public Transform[] camCivilianPoints;
    public Transform points;
    public Animator cameraFader;
    public Animator cinamaticCameraAnimator;
    bool skip;

    // Use this for initialization
    void Start () {
        // Levels are 1-based here, so level 1 uses camCivilianPoints[0].
        points.transform.position = camCivilianPoints[LevelManager.Instance.Current - 1].transform.position;
        cinamaticCameraAnimator.Play("IntroScene");
        skip = false;
    }

    // Update is called once per frame
    void Update () {
        // The fade starts when the clip first completes.
        if (cinamaticCameraAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
        {
            cameraFader.SetBool("Fade", true);
        }
        // The instructions follow 20% past the end of the clip, or at once after Skip, and
        // ShowInstruction is then called every frame.
        if (cinamaticCameraAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.2 || skip)
        {
            LevelManager.Instance.ShowInstruction();
        }
    }

    public void Skip()
    {
        skip = true;
    }
}
