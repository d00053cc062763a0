/// <summary>
/// NoticeBasi whose purchase success and failure handlers both do nothing.
/// </summary>
public class NoticeDiscount : NoticeBasi
{
    public override void FailCallBack()
    {
    }

    public override void SuccessCallBack()
    {
    }
}
