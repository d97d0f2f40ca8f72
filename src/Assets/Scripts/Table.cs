/*
 * Moves three table anchor transforms every frame to fixed offsets around the camera, and declares
 * plain data holders for card placement, row size, and card number and suit.
 */
using UnityEngine;

namespace Table {
public class Table : MonoBehaviour
{
    // variables
    public Transform[] pos;
    public Transform cam;


    void Start()
    {

    }

    void Update()
    {
        // pos needs at least three entries; all anchors keep the same fixed z depth.
        pos[0].position = new Vector3(cam.position.x - 6, cam.position.y + 3, 2.187744F);
        pos[1].position = new Vector3(cam.position.x + 2, cam.position.y + 3, 2.187744F);
        pos[2].position = new Vector3(cam.position.x - 3, cam.position.y - 1, 2.187744F);
    }
}

    // Card placement
    public class CardPlacement
    {
        public float x;
        public float y;
    }

    public class Row
    {
        public int numberOfCards;
    }

    public class CardModel
    {
        public int number;
        public string suit = "? ? ?";
    }



}
