/// <summary>
/// Another NoticeBasi whose success and failure handlers are both empty.
/// </summary>
public class NoticeDiscount1 : NoticeBasi
{
    public override void FailCallBack()
    {
    }

    public override void SuccessCallBack()
    {
    }
}
