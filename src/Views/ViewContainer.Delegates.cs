/*
 * Adds a private, parameterless void delegate type to the ViewContainer form.
 */
using System;
using System.Windows.Forms;

namespace BELRORO.Views
{
    public partial class ViewContainer : Form, ISetup
    {
        #region Delegate

        /// <summary>
        /// Being private, only ViewContainer code can name this type.
        /// </summary>
        private delegate void IsActivatedDelegate();

        #endregion
    }
}
