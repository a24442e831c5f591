/*
 * Saves each form's size, position and maximized flag to an XML file named after the product and
 * the form, under the user's application-data folder, and applies them back to the form later.
 * When the form is maximized or minimized, storing keeps the normal bounds saved earlier, so the
 * size the form returns to is not replaced by the bounds of that state. Restoring reads the same
 * elements, ignores sizes that are too small, moves an off-screen form to the origin and maximizes
 * last. All three public methods share the file-name scheme and GetDirectory; store and restore
 * catch and ignore any exception.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace BraroTro
{
    public class WindowsProperties
    {
        /// <summary>
        /// Stores the width and height of the passing form in an xml file in the user directory
        /// </summary>
        /// <param name="FormToStore">the form need to be stored</param>
        public static void StoreWindowsPositionAndSize(Form FormToStore)
        {
            try
            {
                // A form with a Width of 150 or a Height of 80 returns here without writing, which
                // leaves any existing file untouched.
                if (FormToStore.Width <= 200 || FormToStore.Height <= 100)
                {
                    return;
                }

                string filename;
                string path = GetDirectory();
                // For a product named P and a form named Main this gives FormData_P_Main.xml;
                // restore builds the same name, and DeleteAllFiles matches it with a wildcard.
                filename = "FormData_" + Application.ProductName + "_" + FormToStore.Name + ".xml";

                // The document is rebuilt from scratch on each call, so only the elements added
                // below end up in the file.
                XDocument document = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), new XComment("WindowsPositionAndSize"), new XElement("Parameters"));

                XElement DocElement = document.Element("Parameters");

                // These stay empty when an existing file lacks an element, and in the maximized or
                // minimized branch an empty element is then written for it.
                string width = string.Empty;
                string height = string.Empty;
                string left = string.Empty;
                string top = string.Empty;

                // Saved bounds are read first but are used only when the form is currently
                // maximized or minimized.
                if (File.Exists(path + "\\" + filename))
                {
                    XElement savedData = XElement.Load(path + "\\" + filename);
                    XElement[] subElements = savedData.Elements().ToArray();

                    foreach (XElement Xel in subElements)
                    {
                        switch (Xel.Name.ToString())
                        {
                            case "Width":
                                width = Xel.Value.ToString();
                                break;

                            case "Height":
                                height = Xel.Value.ToString();
                                break;

                            case "Left":
                                left = Xel.Value.ToString();
                                break;

                            case "Top":
                                top = Xel.Value.ToString();
                                break;

                            default:
                                break;
                        }
                    }
                }
                else
                {
                    // Without a saved file, the current bounds are the fallback for the maximized
                    // or minimized branch.
                    width = FormToStore.Width.ToString();
                    height = FormToStore.Height.ToString();
                    left = FormToStore.Left.ToString();
                    top = FormToStore.Top.ToString();
                }

                // In these states Width, Height, Left and Top describe the maximized or minimized
                // window, so the earlier values are written back instead and the normal size
                // survives.
                if (FormToStore.WindowState == FormWindowState.Maximized || FormToStore.WindowState == FormWindowState.Minimized)
                {
                    DocElement.Add(new XElement("Width", width));
                    DocElement.Add(new XElement("Height", height));
                    DocElement.Add(new XElement("Left", left));
                    DocElement.Add(new XElement("Top", top));

                    if (FormToStore.WindowState == FormWindowState.Maximized)
                    {
                        DocElement.Add(new XElement("Maximized", "YES"));
                    }
                    else
                    {
                        DocElement.Add(new XElement("Maximized", "NO"));
                    }
                }
                else
                {
                    // In the normal state the live bounds are saved and the maximized flag is
                    // cleared.
                    DocElement.Add(new XElement("Width", FormToStore.Width));
                    DocElement.Add(new XElement("Height", FormToStore.Height));
                    DocElement.Add(new XElement("Left", FormToStore.Left));
                    DocElement.Add(new XElement("Top", FormToStore.Top));
                    DocElement.Add(new XElement("Maximized", "NO"));
                }
                // Save overwrites the whole file with the rebuilt document.
                document.Save(path + "\\" + filename);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Restores the last saved width and height of the passing form
        /// </summary>
        /// <param name="FormToRestore">the passing form needs to restore</param>
        public static void RestoreWindowsPositionAndSize(Form FormToRestore)
        {
            try
            {
                string filename;
                string path = GetDirectory();
                filename = "FormData_" + Application.ProductName + "_" + FormToRestore.Name + ".xml";

                int value = 0;

                // A missing or unreadable file throws here, and the catch leaves the form
                // unchanged.
                XElement savedData = XElement.Load(path + "\\" + filename);

                bool bol_Maximized = false;
                foreach (XElement Xel in savedData.Elements())
                {
                    // Only numeric text updates value, which carries over from one element to the
                    // next; a fractional string such as 12.5 passes this test, but Convert.ToInt32
                    // throws on it and the catch ends the restore.
                    if (Xel.Value.IsDecimal())
                    {
                        value = Convert.ToInt32(Xel.Value);
                    }

                    switch (Xel.Name.ToString())
                    {
                        case "Maximized":
                            {
                                // Only the exact text YES sets the flag, and the flag is applied
                                // after all bounds are set.
                                if (Xel.Value == "YES")
                                {
                                    bol_Maximized = true;
                                }

                                break;
                            }

                        case "Width":
                            {
                                // A stored width below 200, such as 150, is skipped and the form
                                // keeps its current width.
                                if (value < 200)
                                {
                                    break;
                                }

                                FormToRestore.Width = value;
                                break;
                            }

                        case "Height":
                            {
                                // Heights below 100 are skipped in the same way.
                                if (value < 100)
                                {
                                    break;
                                }

                                FormToRestore.Height = value;
                                break;
                            }

                        case "Left":
                            {
                                // Left and Top are converted from the raw text rather than from
                                // value, so non-numeric text throws and the remaining elements are
                                // abandoned.
                                FormToRestore.Left = Convert.ToInt32(Xel.Value);
                                break;
                            }

                        case "Top":
                            {
                                FormToRestore.Top = Convert.ToInt32(Xel.Value);
                                break;
                            }

                        default:
                            break;
                    }
                }

                // A top-left corner outside the working area of the form's screen resets both
                // coordinates; for example, Left 5000 on a 1920-wide area at Left 0 meets 5000 >=
                // 1920.
                if (FormToRestore.Left < Screen.GetWorkingArea(FormToRestore).Left ||
                    FormToRestore.Left >= Screen.GetWorkingArea(FormToRestore).Left + Screen.GetWorkingArea(FormToRestore).Width ||
                    FormToRestore.Top < Screen.GetWorkingArea(FormToRestore).Top ||
                    FormToRestore.Top > Screen.GetWorkingArea(FormToRestore).Top + Screen.GetWorkingArea(FormToRestore).Height)
                {
                    FormToRestore.Top = 0;
                    FormToRestore.Left = 0;
                }

                if (bol_Maximized)
                {
                    // Maximizing after the bounds are set makes those bounds the size the form
                    // returns to when it is restored.
                    FormToRestore.WindowState = FormWindowState.Maximized;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Gets the directory to save
        /// </summary>
        /// <returns>Returns the path for the save in string format</returns>
        static string GetDirectory()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            path += "\\Zenrilor";
            // Creating the folder when it is missing lets the later Save and Load calls use the
            // path without a check of their own.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            return path;
        }

        /// <summary>
        /// Deletes all the saved xml files for the user
        /// </summary>
        public static void DeleteAllFiles()
        {
            string path = GetDirectory();

            // The pattern matches every form's file for the current product, such as
            // FormData_P_Main.xml, and leaves other products' files alone.
            string filter = "FormData_" + Application.ProductName + "_*.xml";
            // GetDirectory runs before the try, so its exceptions reach the caller; a failing
            // delete ends the loop and leaves the later files in place.
            try
            {
                foreach (string file in Directory.GetFiles(path + "\\", filter))
                {
                    File.Delete(file);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
