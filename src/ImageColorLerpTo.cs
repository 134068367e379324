/*
 * After initialWaitTime, each frame moves the Image colour and the child Text colour toward
 * colorToLerpTo. The text moves four times faster.
 */
using UnityEngine;
using UnityEngine.UI;



public class ImageColorLerpTo : MonoBehaviour {

    [SerializeField] private float lerpSpeed;
    [SerializeField] private Color colorToLerpTo;
    [SerializeField] private float initialWaitTime;

    private Image image;
    private Text text;

    private float nextReadyTime;

    void Start()
    {
        image = GetComponent<Image>();
        text = GetComponentInChildren<Text>();
        nextReadyTime = Time.time + initialWaitTime;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time > nextReadyTime)
        {
            // Each frame closes a fixed share of the remaining gap. For example, at 60 fps with
            // lerpSpeed 3 the image closes 5% and the text 20%, so both approach the target ever
            // more slowly.
            image.color = Color.Lerp(image.color, colorToLerpTo, Time.deltaTime * lerpSpeed);
            text.color = Color.Lerp(text.color, colorToLerpTo, Time.deltaTime * lerpSpeed * 4);
        }
         
    }
}
