/*
 * Plays a list of timelines one at a time, each started by pressing KeyNext only after the
 * previous one's remaining duration has elapsed. The UI image shows PauseSprite while waiting for
 * the key and ResumeSprite while a timeline runs. Without Looping it stops accepting input after
 * the last timeline.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

public class MasterDirector : MonoBehaviour
{

    public KeyCode KeyNext;
    public PlayableDirector[] PlayableDirectors;
    public bool Looping;
    public Image UIImage;
    public Sprite ResumeSprite;
    public Sprite PauseSprite;

    [SerializeField]
    private int _current_director = 0;

    private float _currentTime = 0;
    private double _waitTime = 0;

    private bool _pauseNotified;

    // Update is called once per frame
    void Update()
    {
        if (_current_director < PlayableDirectors.Length && _currentTime >= _waitTime)
        {
            if(!_pauseNotified)
            {
                UIImage.sprite = PauseSprite;
                _pauseNotified = true;
            }
            if (Input.GetKeyDown(KeyNext))
            {
                if (_current_director > 0 || Looping)
                {
                    // Adding the length before the modulo keeps the index non-negative, so with
                    // Looping at index 0 the last timeline is the one stopped.
                    PlayableDirectors[(_current_director + PlayableDirectors.Length - 1) % PlayableDirectors.Length].Stop();
                }
                // The wait excludes the part of the asset skipped by initialTime.
                _waitTime = PlayableDirectors[_current_director].playableAsset.duration - PlayableDirectors[_current_director].initialTime;
                _currentTime = 0;
                PlayableDirectors[_current_director].Play();
                UIImage.sprite = ResumeSprite;
                _pauseNotified = false;
                _current_director++;
                if (Looping)
                {
                    _current_director = _current_director % PlayableDirectors.Length;
                }
            }
        }
        _currentTime += Time.deltaTime;
    }
}
