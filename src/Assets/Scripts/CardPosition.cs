/*
 * Drives a single card object: each frame it slides the card upward to its target, turns it about
 * the Y axis and swaps between the front and back sprites at 90 degrees. CardDeck sets the start,
 * target, speed and rotation through the setters right after instantiating. Clicks go through
 * ToggleSelectedCard, which raises or enlarges the card and registers it with ComboCheck for a
 * combo and for discard, and UntoggleCard undoes that. Trigger contacts with other colliders move
 * the card's horizontal target so it settles beside what it touched.
 */
using UnityEngine;

public class CardPosition : MonoBehaviour
{
    private int group;
    public int cardNumber;
    public float x, y, axisY, endX, endY, drawSpeed;
    private bool isDrawCard, isAnimatingFlip;
    public int player;
    public int cardIndex;
    public string cardType = string.Empty;
    public string suit = string.Empty;
    SpriteRenderer renderer;
    public Sprite cardFront, cardBack;
    /// <summary>
    /// Static, so one flag covers all cards; whichever card runs distribute last in a frame decides
    /// what isCardMoving returns.
    /// </summary>
    private static bool isMoving = false;
    public bool isToggled, disableMovement, enableDragging, isMelded, isArranging = true, isDumped;
    public ComboCheck check;

    void Start()
    {
        isMoving = false;
        renderer = gameObject.GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        // A toggled card stops being positioned here, so the offset applied by ToggleSelectedCard
        // is not overwritten each frame.
        if(!isToggled) distribute(isDrawCard);
        // Leaving strategy mode resets a dumped card to unit scale and clears its toggle, undoing
        // the 0.5 enlargement.
        if(check.IsStrategyMode() == false && isDumped == true)
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
            isToggled = false;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // The target x becomes 0.59 to the right of the touched object, so the card settles beside
        // it; isArranging stays false until the contact ends.
        endX = col.gameObject.transform.position.x + 0.59f;
        isArranging = false;
    }

    void OnTriggerExit(Collider col)
    {
        isArranging = true;
    }

    public void setX(float x)
    {
        this.x = x;
    }

    public void setY(float y)
    {
        this.y = y;
    }

    public void setAxisY(float axisY)
    {
        this.axisY = axisY;
    }

    public void setEndPositionX(float endX)
    {
        this.endX = endX;
    }

    public void setEndPositionY(float endY)
    {
        this.endY = endY;
    }

    public void setDrawSpeed(float drawSpeed)
    {
        this.drawSpeed = drawSpeed;
    }

    public void setDrawFromDeck(bool isDrawCard)
    {
        this.isDrawCard = isDrawCard;
    }

    public void setCardNumber(int cardNumber)
    {
        this.cardNumber = cardNumber;
    }

    public void setPlayerIndex(int index)
    {
        player = index;
    }

    public void setCardValueIndex(int index)
    {
        cardIndex = index;
    }

    public void setCardGroupNumber(int value)
    {
        group = value;
    }

    public int getCardNumber()
    {
        return cardNumber;
    }

    public string getSuit()
    {
        return suit;
    }

    public int getPlayerIndex()
    {
        return player;
    }

    public int getCardValueIndex()
    {
        return cardIndex;
    }

    public int getCardGroupNumber()
    {
        return group;
    }

    //CardDraw - true if animating.
    public void enableCardFlip(bool isAnimatingFlip)
    {
        this.isAnimatingFlip = isAnimatingFlip;
    }

    /// <summary>
    /// While below endY the card climbs by drawSpeed per frame at its starting x, then snaps to
    /// (endX, endY); a card with movement disabled is held at (x, y).
    /// </summary>
    private void distribute(bool isDrawFromDeck) {

        if (!disableMovement)
        {

            if(transform.position.y < endY)
            {
                y += drawSpeed;
                transform.position = new Vector3(x, y, transform.position.z);
                isMoving = true;
            }
            else
            {
                transform.position = new Vector3(endX, endY, transform.position.z);
                isMoving = false;
            }
        }
        else
        {
            transform.position = new Vector3(x, y, transform.position.z);
        }

        if(isDrawFromDeck == true)
        {
            if(isAnimatingFlip == true)
            {
                // The flip lowers axisY by drawSpeed per frame down to 0; e.g. from 180 at speed
                // 0.5 the front shows after 181 frames, once axisY drops below 90.
                if (axisY > 0) axisY -= drawSpeed;
                else axisY = 0;
                renderer.sprite = cardFront;
            }
        }
            
        // The sprite follows the angle, so the back shows whenever the card is turned 90 degrees
        // or more.
        if (axisY < 90) renderer.sprite = cardFront;
        else renderer.sprite = cardBack;
        transform.rotation = Quaternion.Euler(0, axisY, 0);
    }

    public static bool isCardMoving()
    {
        return isMoving;
    }
    
    /// <summary>
    /// A dumped card in strategy mode outside card draw is enlarged or shrunk by 0.5, and a card
    /// that is not dumped is lifted 0.25 above endY or returned to endY. Selecting registers the
    /// card with check for the combo and discard; deselecting removes it from both. A dumped card
    /// that fails the mode checks is left unchanged.
    /// </summary>
    public void ToggleSelectedCard()
    {
        if (isMelded == false) {

            if (isDumped == true && check.IsStrategyMode() == true && check.IsCardDraw() == false) {
                float scale = 0.5f;
                if (isToggled == true)
                {
                    transform.localScale = new Vector3(transform.localScale.x - scale, transform.localScale.y - scale, transform.localScale.z - scale);
                    check.removeCard(gameObject);
                    check.undoSetCardForDiscard(gameObject);
                    isToggled = false;
                    print("[ Card Position ]  --> Dumped card toggled down.");
                    // The return keeps the toggle-up branch below from running right after a
                    // toggle-down.
                    return;
                }

                if (isToggled == false)
                {
                    transform.localScale = new Vector3(transform.localScale.x + scale, transform.localScale.y + scale, transform.localScale.z + scale);
                    check.buildCardCombo(gameObject);
                    check.setCardForDiscard(gameObject);
                    isToggled = true;
                    print("[ Card Position ]  --> Dumped card toggled up.");
                    return;
                }
            }
            if (isDumped == false)
            {
                if (isToggled == true)
                {
                    transform.position = new Vector3(endX, endY, transform.position.z);
                    check.removeCard(gameObject);
                    check.undoSetCardForDiscard(gameObject);
                    isToggled = false;
                    print("[ Card Position ]  --> Card toggled down.");
                }
                else if (isToggled == false)
                {
                    transform.position = new Vector3(endX, endY + 0.25f, transform.position.z);
                    check.buildCardCombo(gameObject);
                    check.setCardForDiscard(gameObject);
                    isToggled = true;
                    print("[ Card Position ]  --> Card toggled up.");
                }
            }
        }
        else print("[ Card Position ] --> This card is non-toggable. ("+gameObject.name+")");
    }

    /// <summary>
    /// Moves an unmelded card to 0.25 below endY and clears its toggle; the card is removed from
    /// check's combo and discard in every case, melded or not.
    /// </summary>
    public void UntoggleCard()
    {
        if (isMelded == false)
        {
            transform.position = new Vector3(endX, endY - 0.25f, transform.position.z);
            isToggled = false;
        }
        check.removeCard(gameObject);
        check.undoSetCardForDiscard(gameObject);
    }

    public bool IsDumpedCardToggled()
    {
        if(isToggled == true && isDumped == true)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shrinks by the same 0.5 step that ToggleSelectedCard uses to enlarge a dumped card.
    /// </summary>
    public void ResizeDumpCard()
    {
        float scale = 0.5f;
        transform.localScale = new Vector3(transform.localScale.x - scale, transform.localScale.y - scale, transform.localScale.z - scale);
    }
}
