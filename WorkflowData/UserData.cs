/*
 * Keeps per-user access settings and, for each user, one UserForm entry per form file found in the
 * working directory. UserDataList is stored as UserData.xml through DataMain. After loading,
 * LoadForms rescans the directory into the static Files array, and SynchronizeForms drops entries
 * for vanished forms and adds new ones as assigned. Files is shared by all lists, so LoadForms
 * must run before SynchronizeForms or CreateNewItem, which read it.
 */
using BraroTro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WorkflowData
{
    public class UserData
    {
        #region Properties

        public string LoginName { get; set; }

        public bool AllowAccess { get; set; }

        public List<UserForm> Forms { get; set; }

        #endregion Properties

        #region Ctor

        public UserData()
        {
            AllowAccess = true;
            Forms = new List<UserForm>(5);
        }
        #endregion Ctor
    }

    [Serializable()]
    public class UserDataList
    {
        /// <summary>
        /// Static, so XmlSerializer leaves it out of UserData.xml and every UserDataList shares it;
        /// it stays null until LoadForms runs.
        /// </summary>
        private static string[] Files { get; set; }

        #region Properties

        public List<UserData> Items { get; set; }
        #endregion Properties

        #region Ctor

        public UserDataList()
        {
            Items = new List<UserData>(5);
        }

        public UserDataList(string WorkingDirectory) : this()
        {
            LoadForms(WorkingDirectory);
        }

        #endregion Ctor

        #region Public Methods
        /// <summary>
        /// Matches *.wfo* and strips the extension, so orders.wfo becomes orders. Because of the
        /// trailing wildcard, longer extensions starting with .wfo also match and can yield the
        /// same name twice.
        /// </summary>
        public static void LoadForms(string WorkingDirectory)
        {
            Files = System.IO.Directory.GetFiles(WorkingDirectory, "*.wfo*");
            for (int i = 0; i < Files.Length; i++)
            {
                Files[i] = System.IO.Path.GetFileNameWithoutExtension(Files[i]);
            }
        }

        public void Save(string WorkingDirectory)
        {
            DataMain.SaveXML(System.IO.Path.Combine(WorkingDirectory, "UserData.xml"), this);
        }

        public static UserDataList GetUserDataList(string WorkingDirectory)
        {
            var userDataFile = System.IO.Path.Combine(WorkingDirectory, "UserData.xml");
            // A missing file yields null, not an empty list.
            if (!System.IO.File.Exists(userDataFile)) return null;
            var dataList = (UserDataList)DataMain.LoadXML(userDataFile, typeof(UserDataList));
            LoadForms(WorkingDirectory);
            SynchronizeForms(dataList);
            return dataList;
        }

        public static void SynchronizeForms(UserDataList DataList)
        {
            // Entferne Forms die nicht mehr vorhanden sind.
            foreach (var UserData in DataList.Items)
            {
                // Walks backwards so RemoveAt does not shift an unvisited entry into the current
                // index. Example: Files {A, B} and forms {A, C} lose C, then B is added as
                // assigned, giving {A, B}.
                for (int i = UserData.Forms.Count - 1; i >= 0; i--)
                {
                    if (!Files.Contains(UserData.Forms[i].FormName)) UserData.Forms.RemoveAt(i);
                }
                // Neue Forms in die Listen der Benutzer einfügen
                foreach (var file in Files)
                {
                    // Existing entries keep their Assigned flag; each name not yet listed is added
                    // once.
                    var item = UserData.Forms.Find(x => x.FormName == file);
                    if (item == null)
                    {
                        var uf = new UserForm(file, true);
                        UserData.Forms.Add(uf);
                    }
                }
            }

        }

        public UserData CreateNewItem()
        {
            UserData item = new UserData();
            foreach (var file in Files)
            {
                UserForm userForm = new UserForm(file, true);
                item.Forms.Add(userForm);
            }
            Items.Add(item);
            return item;
        }

        public UserData GetUser(string UserName)
        {
            // Matches case-insensitively by lowering both sides. A null UserName or a stored null
            // LoginName throws, and no match returns null.
            UserName = UserName.ToLower();
            var item = Items.Find(x => x.LoginName.ToLower() == UserName);
            return item;
        }

        #endregion Public Methods
    }

}
