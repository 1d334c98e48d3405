/*
 * Makes its object follow the player and keeps three pairs of tiles (background, left wall and
 * right wall) looping endlessly. Each physics step it eases toward the target. Then, for each
 * pair, it moves the tile the camera has passed to the far side of its partner and swaps the two
 * references, so each pair's roles alternate as the view moves. Following stops once
 * PlayerController.gameOver is set.
 */
using System.Collections.Generic;
using UnityEngine;
using Unity.Jobs;

public class Scroller : MonoBehaviour
{
    public Transform target;

    //List of Backgrounds
    public Transform backGround;
    public Transform backGroundRepeat;

    //List of Walls (Left and Right)
    public Transform wallLeft;
    public Transform wallLeftRepeat;

    public Transform wallRight;
    public Transform wallRightRepeat;

    private float size;
    private Vector3 cameraTargetPos;
    private Vector3 backGroundTargetPos;
    private Vector3 backGroundRepeatTargetPos;

    private Vector3 wallLeftTargetPos;
    private Vector3 wallLeftRepeatTargetPos;

    private Vector3 wallRightTargetPos;
    private Vector3 wallRightRepeatTargetPos;

    // Start is called before the first frame update
    void Start()
    {
        //Background Offset Assignment
        size = backGround.GetComponent<BoxCollider2D>().size.y;
        // Each assignment overwrites the last, so size ends as the height of wallRightRepeat's
        // collider, and all six tiles wrap by that one offset.
        size = backGroundRepeat.GetComponent<BoxCollider2D>().size.y;

        //Wall Offset Assignment
        size = wallLeft.GetComponent<BoxCollider2D>().size.y;
        size = wallLeftRepeat.GetComponent<BoxCollider2D>().size.y;

        size = wallRight.GetComponent<BoxCollider2D>().size.y;
        size = wallRightRepeat.GetComponent<BoxCollider2D>().size.y;

    }

    void FixedUpdate()
    {
        if (PlayerController.gameOver)
        {
            // Clearing target and returning before target.position is read keeps the camera where
            // it was when the player died.
            target = null;
            return;
        }

        Vector3 newPos = SetPos(cameraTargetPos, target.position.x, target.position.y, transform.position.z);
        // A factor of 0.8 covers 80% of the remaining gap each step: 10 units away becomes 2 after
        // one step and 0.4 after two.
        transform.position = Vector3.Lerp(transform.position, newPos, 0.8f);

        //Background Scrolling
        if (transform.position.y >= backGroundRepeat.position.y)
        {
            //set pos on the Bottom
            backGround.position = SetPos(backGroundTargetPos, backGround.position.x, backGroundRepeat.position.y + size, backGround.position.z);
            // Example: with the repeat tile at y 0 and size 10, the camera reaching y 0 moves the
            // other tile to y 10, and the swap then makes that moved tile the new repeat.
            SwitchingBG();

        }

        // The reverse case moves the tile to one size below its partner, again followed by a swap.
        if (transform.position.y <= backGround.position.y)
        {
            //set pos on the top
            backGround.position = SetPos(backGroundRepeatTargetPos, backGround.position.x, backGroundRepeat.position.y - size, backGround.position.z);
            SwitchingBG();
        }

        //Wall (Left) Scrolling
        if (transform.position.y >= wallLeftRepeat.position.y)
        {
            //set pos on the Bottom
            wallLeft.position = SetPos(wallLeftTargetPos, wallLeft.position.x, wallLeftRepeat.position.y + size, wallLeft.position.z);
            SwitchingLeft();

        }

        if (transform.position.y <= wallLeft.position.y)
        {
            //set pos on the top
            wallLeft.position = SetPos(wallLeftRepeatTargetPos, wallLeft.position.x, wallLeftRepeat.position.y - size, wallLeft.position.z);
            SwitchingLeft();
        }

        //Wall (Right) Scrolling
        if (transform.position.y >= wallRightRepeat.position.y)
        {
            //set pos on the Bottom
            wallRight.position = SetPos(wallRightTargetPos, wallRight.position.x, wallRightRepeat.position.y + size, wallRight.position.z);
            SwitchingRight();
        }

        if (transform.position.y <= wallRight.position.y)
        {
            //set pos on the top
            wallRight.position = SetPos(wallRightRepeatTargetPos, wallRight.position.x, wallRightRepeat.position.y - size, wallRight.position.z);
            SwitchingRight();
        }
    }

    /// <summary>
    /// Swapping the references, not the objects, is what lets the same two comparisons keep working
    /// after a tile jumps.
    /// </summary>
    void SwitchingBG()
    {
        Transform temp = backGround;
        backGround = backGroundRepeat;
        backGroundRepeat = temp;
    }

    void SwitchingLeft()
    {
        Transform temp = wallLeft;
        wallLeft = wallLeftRepeat;
        wallLeftRepeat = temp;
    }

    void SwitchingRight()
    {
        Transform temp = wallRight;
        wallRight = wallRightRepeat;
        wallRightRepeat = temp;
    }

    /// <summary>
    /// All three components are replaced, so the passed vector only supplies its type; the cached
    /// target fields stay unchanged since Vector3 is a value type.
    /// </summary>
    Vector3 SetPos(Vector3 pos, float x, float y, float z)
    {
        pos.x = x;
        pos.y = y;
        pos.z = z;
        return pos;
    }
}
