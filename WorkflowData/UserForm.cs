/*
 * Pairs a form name with a flag saying whether the form is assigned to a user; UserDataList builds
 * these from the form files it finds.
 */
namespace WorkflowData
{
    public class UserForm
    {
        #region Properties


        public string FormName { get; set; }
        public bool Assigned { get; set; }
        #endregion Properties

        #region Ctor
        public UserForm()
        {
        }

        public UserForm(string FormName, bool Assigned)
        {
            this.FormName = FormName;
            this.Assigned = Assigned;
        }
        #endregion Ctor
    }
}
