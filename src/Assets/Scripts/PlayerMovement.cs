/*
 * Update reads the horizontal axis and jump input, and FixedUpdate writes the horizontal velocity
 * to the Rigidbody2D. A jump needs a box overlap with the ground layer at groundCheck. FixedUpdate
 * also sends running speed, vertical velocity and grounded state to the animator.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField] private Rigidbody2D rb;
    [SerializeField] private Transform groundCheck;
    [SerializeField] private LayerMask groundLayer;

    private float horizontal;

    public PlayerStat playerStat;

    private bool isFacingRight;

    public Vector2 groundCheckHitBox;

    public Animator animator;

    private bool m_Started;

    // Update is called once per frame
    void Update()
    {
        horizontal = Input.GetAxisRaw("Horizontal");

        if (Input.GetButtonDown("Jump") && IsGrounded())
        {
            rb.velocity = new Vector2(rb.velocity.x, playerStat.jumpPower);
        }

        if (Input.GetButtonUp("Jump") && rb.velocity.y > 0f)
        {
            // This applies only while rising. It turns an early release into a shorter hop: an
            // upward speed of 8 drops to 4. Falling speed is left unchanged.
            rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y * 0.5f);
        }

        Flip();
    }

    private void FixedUpdate()
    {
        rb.velocity = new Vector2(horizontal * playerStat.speed, rb.velocity.y);

        animator.SetFloat("Running", Mathf.Abs(rb.velocity.x));
        animator.SetFloat("Jump", rb.velocity.y);

        if (IsGrounded())
        {
            animator.SetBool("Grounded",true);
        }
        else
        {
            animator.SetBool("Grounded",false);
        }
    }

    private bool IsGrounded()
    {
        // OverlapBox returns a Collider2D, which converts to true when any ground-layer collider
        // overlaps the box.
        return Physics2D.OverlapBox(groundCheck.position, groundCheckHitBox, 0, groundLayer);
    }

    private void Flip()
    {
        // Because && binds tighter than ||, this flips only when input points against the current
        // facing. Zero input keeps the facing.
        if(isFacingRight && horizontal < 0f || !isFacingRight && horizontal > 0f)
        {
            isFacingRight = !isFacingRight;
            Vector3 localScale = transform.localScale;
            localScale.x *= -1f;
            transform.localScale = localScale;
        }
    }

    void Start()
    {
        m_Started = true;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        // Only Start sets m_Started, so the ground box is drawn only while the game runs and not
        // in edit mode.
        if (m_Started)
            Gizmos.DrawWireCube(groundCheck.transform.position, groundCheckHitBox);
    }
}
