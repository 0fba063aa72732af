using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Shows a color slot as two images plus a power-up icon, and animates a swap from the current
/// sprite to the next one.
/// </summary>
public class ColorSlotScript : MonoBehaviour
{
    public Image firstSlot;
    public Image secondSlot;

    public Color activeColor;
    public Color inactiveColor;

    private Animation thisAnimation;

    public Image powerUpIcon;
    private Sprite newPowerUp;

    public void ResetSlot()
    {
        firstSlot.color = inactiveColor;
        secondSlot.color = inactiveColor;
        powerUpIcon.enabled = false;
    }

    public void SetSprite(Sprite sprajt, Sprite powerUp)
    {
        // Rewind plus Sample puts the animation at its first frame before the new sprites are set.
        thisAnimation = GetComponent<Animation>();
        thisAnimation.Rewind();
        thisAnimation.Sample();
        firstSlot.sprite = sprajt;
        firstSlot.color = activeColor;
        secondSlot.color = activeColor;
        secondSlot.sprite = sprajt;
        powerUpIcon.enabled = true;
        powerUpIcon.sprite = powerUp;
    }

    public bool ChangeSprites(Sprite secondSprite, Sprite secondPowerUp)
    {
        thisAnimation = GetComponent<Animation>();
        // A swap is refused while the animation plays; the false result tells the caller that
        // nothing changed.
        if (thisAnimation.isPlaying) return false;
        firstSlot.sprite = secondSlot.sprite;
        thisAnimation.Rewind();
        secondSlot.sprite = secondSprite;
        // The new icon is only stored here; it appears when NowChangePowerUp runs.
        newPowerUp = secondPowerUp;
        thisAnimation.Play();
        return true;
    }

    public void NowChangePowerUp()
    {
        powerUpIcon.sprite = newPowerUp;
    }
}
