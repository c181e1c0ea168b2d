using System;
using System.Windows.Forms;

using BELMETO.Models;
using BELMETO.Models.Rendering;

namespace BELRORO.Modes
{
    /// <summary>
    /// Interaction mode that only waits to be left. A middle click or Escape closes it and returns
    /// the view to its default mode. Other mouse input goes to the base handlers.
    /// </summary>
    public class SelectWithinClosedLineMode : InterfaceMode
    {
        public SelectWithinClosedLineMode(Controls.BELMETOScene scene)
        {
            Mode = InterfaceModes.SelectWithinClosedLine;
            HelpText = Program.Language["MD_0027"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
        }

        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            // The press position is recorded for every button, not only the middle button that
            // closes the mode.
            Scene.MouseStartX = e.X;
            Scene.MouseStartY = e.Y;
            if (e.Button == MouseButtons.Middle)
            {
                CloseMode();
                ((Scene.ParentView as IDTMView)as IDTMView)?.SetDefaultInterfaceMode();
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            base.DoMouseMove(e);
        }

        public override void DoMouseWheel(MouseEventArgs e)
        {
            base.DoMouseWheel(e);
        }

        public override void DoKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    CloseMode();
                    ((Scene.ParentView as IDTMView)as IDTMView)?.SetDefaultInterfaceMode();
                    break;
            }
        }

        /// <summary>
        /// Passing updateButton as false redraws the scene without calling
        /// CloseCurrentInterfaceMode on the parent view.
        /// </summary>
        public override void CloseMode(bool updateButton = true)
        {
            Scene.Invalidate();

            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(this.Scene.Type, this.Mode);
            }
        }

    }
}
