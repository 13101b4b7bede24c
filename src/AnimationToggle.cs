/*
 * Turns a button into a two-way switch. Each click plays one of two animator states and swaps the
 * button's sprite to show what the next click will do. The isForward flag picks the pair and flips
 * after every click. Start wires the click handler and plays the idle state first.
 */
using UnityEngine;

public class AnimationToggle : MonoBehaviour
{
    public Animator animator;
    public string forwardAnimationName;
    public string reverseAnimationName;
    public string idleStateName = "Idle"; // 设置 Idle 状态的名称
    private bool isForward = true;

    public Sprite forwardImage;
    public Sprite reverseImage;

    private UnityEngine.UI.Image buttonImage;

    void Start()
    {
        var button = GetComponent<UnityEngine.UI.Button>();
        if (button != null)
        {
            button.onClick.AddListener(ToggleAnimation);
        }

        buttonImage = GetComponent<UnityEngine.UI.Button>().GetComponent<UnityEngine.UI.Image>();
        buttonImage.sprite = forwardImage;

        // 自动播放 Idle 动画
        animator.Play(idleStateName);
    }

    void ToggleAnimation()
    {
        if (isForward)
        {
            animator.Play(forwardAnimationName);
            buttonImage.sprite = reverseImage;
        }
        else
        {
            animator.Play(reverseAnimationName);
            buttonImage.sprite = forwardImage;
        }
        isForward = !isForward;
    }
}
