namespace SYBELOR
{
    /*
     *  描 述：邀请成员加入群会议（或转让群会议）的网页窗口；网页保存成功后把 cmdTag 的值设为 "success" 并点击它，本窗口即以 OK 关闭
     */
    public class FormMeetingInviteUser : FormCreateNewMeeting
    {
        public FormMeetingInviteUser()
        {
            this.Name = "FormMeetingInviteUser";
            this.Text = "邀请成员加入本群";
        }
    }
}
