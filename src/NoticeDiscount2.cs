/// <summary>
/// NoticeBasi variant with empty success and failure purchase handlers.
/// </summary>
public class NoticeDiscount2 : NoticeBasi
{
    public override void FailCallBack()
    {
    }

    public override void SuccessCallBack()
    {
    }
}
