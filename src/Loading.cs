/*
 * Counts frame time and, once at least five seconds have passed, loads the next scene in build
 * order. TimeUp stops further load calls.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Loading : MonoBehaviour {

    float time = 0;
    bool TimeUp = false;
    void Update()
    {

        if (TimeUp == false && time >= 5)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            TimeUp = true;
        }
        else
        {
            time += Time.deltaTime;
        }

    }

}
