/// <summary>
/// NoticeBasi variant whose two purchase result handlers do nothing.
/// </summary>
public class NoticeDiscount3 : NoticeBasi
{
    public override void FailCallBack()
    {
    }

    public override void SuccessCallBack()
    {
    }
}
