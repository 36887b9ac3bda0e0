using UnityEngine;

/// <summary>
/// The fighters' animator controller, played after the fighter's scripts each frame. A punch (Move 1 to 4)
/// runs a five-frame clip whose events move the clothes with the arm and land the hit on frame 2, then
/// enters idle. A held block (BlockingHigh or BlockingLow) enters the block state, whose clip sets the
/// hold; a punch or letting go leaves it.
/// </summary>
public class FighterAnimation : MonoBehaviour
{
    readonly SetIdle idle = new SetIdle();
    readonly Punch punch = new Punch();
    readonly Block block = new Block();
    readonly AnimatorStateInfo state = new AnimatorStateInfo();
    Animator animator;
    PlayerManager fighter;
    int playing;
    int frame;
    bool blocking;

    void Start()
    {
        animator = GetComponent<Animator>();
        fighter = GetComponent<PlayerManager>();
        idle.OnStateEnter(animator, state, 0);
    }

    void Update()
    {
        var move = animator.GetInteger("Move");
        var blockHeld = animator.GetBool("BlockingHigh") || animator.GetBool("BlockingLow");
        if (blocking && (move != 0 || !blockHeld))
        {
            blocking = false;
            block.OnStateExit(animator, state, 0);
            if (move == 0)
            {
                idle.OnStateEnter(animator, state, 0);
            }
        }
        if (playing == 0 && move != 0)
        {
            playing = move;
            frame = 0;
        }
        else if (playing == 0 && blockHeld && !blocking)
        {
            blocking = true;
            fighter.SetHoldingBlockTrue();
        }
        if (blocking)
        {
            block.OnStateUpdate(animator, state, 0);
        }
        if (playing != 0)
        {
            PlayPunch();
        }
    }

    void PlayPunch()
    {
        punch.OnStateUpdate(animator, state, 0);
        // Move 1 and 3 swing one arm, 2 and 4 the other.
        var firstArm = playing % 2 == 1;
        switch (frame++)
        {
            case 0:
                if (firstArm) fighter.MoveClothesLeft(); else fighter.MoveClothesRightAmount(0.05f);
                break;
            case 2:
                if (playing <= 2) fighter.HighPunch(); else fighter.LowPunch();
                break;
            case 3:
                if (firstArm) fighter.MoveClothesRight(); else fighter.MoveClothesLeftAmount(0.05f);
                break;
            case 4:
                punch.OnStateExit(animator, state, 0);
                playing = 0;
                idle.OnStateEnter(animator, state, 0);
                break;
        }
    }
}
