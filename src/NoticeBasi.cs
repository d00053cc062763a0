/*
 * Abstract component that NoticeHUD looks up on its own GameObject and calls after each purchase
 * result.
 */
using UnityEngine;
public abstract class NoticeBasi : MonoBehaviour
{
    public abstract void SuccessCallBack();

    public abstract void FailCallBack();
}
