using System;
using System.Threading;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Animace vysunuti a zasunuti dokovaciho panelu ve smeru jeho ukotveni. Zasunuti si
	/// zapamatuje otevrenou velikost v RestoreSize a panel skryje; vysunuti panel zobrazi
	/// a roztahne na RestoreSize. Dokud okno panelu neni zobrazene, zmena probehne hned.
	/// </summary>
	public static class AVDockPanelSlider
	{
		private const int StepDelay = 10;

		/// <param name="effect">efekt a tim i smer (viz AVDockPanelSliderEffect)</param>
		/// <param name="speed">rychlost v pixelech za milisekundu</param>
		/// <param name="panel">panel</param>
		public static void Slide(AVDockPanelSliderEffect effect, float speed, AVDockPanel panel)
		{
			if (panel == null) return;
			bool show = effect == AVDockPanelSliderEffect.SlideIn || effect == AVDockPanelSliderEffect.ConstantOvershoot;
			bool horizontal = panel.Dock == DockStyle.Left || panel.Dock == DockStyle.Right;
			bool animate = panel.TopLevelControl != null && panel.TopLevelControl.Visible && speed > 0;
			int current = horizontal ? panel.Width : panel.Height;

			if (show)
			{
				int target = panel.RestoreSize > 0 ? panel.RestoreSize : current;
				if (animate)
				{
					setSize(panel, horizontal, 0);
					panel.Visible = true;
					bool overshoot = effect == AVDockPanelSliderEffect.ConstantOvershoot;
					animateSize(panel, horizontal, 0, overshoot ? target + target / 10 : target, speed);
					if (overshoot) animateSize(panel, horizontal, target + target / 10, target, speed);
				}
				setSize(panel, horizontal, target);
				panel.Visible = true;
			}
			else
			{
				if (current > 0) panel.RestoreSize = current;
				if (animate)
				{
					int start = current;
					if (effect == AVDockPanelSliderEffect.Overshoot)
					{
						animateSize(panel, horizontal, current, current + current / 10, speed);
						start = current + current / 10;
					}
					animateSize(panel, horizontal, start, 0, speed);
				}
				panel.Visible = false;
				setSize(panel, horizontal, 0);
			}
		}

		private static void setSize(AVDockPanel panel, bool horizontal, int size)
		{
			if (horizontal) panel.Width = size;
			else panel.Height = size;
		}

		private static void animateSize(AVDockPanel panel, bool horizontal, int from, int to, float speed)
		{
			int step = Math.Max(1, (int)(speed * StepDelay));
			int size = from;
			while (size != to)
			{
				size = from < to ? Math.Min(to, size + step) : Math.Max(to, size - step);
				setSize(panel, horizontal, size);
				if (panel.Parent != null) panel.Parent.Update();
				Thread.Sleep(StepDelay);
			}
		}
	}
}
