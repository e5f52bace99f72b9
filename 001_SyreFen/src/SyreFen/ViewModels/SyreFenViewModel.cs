/*
 * Holds one process-wide view model, created lazily on first access under a lock, which stores a
 * header logo image and visibility settings for the header logo and the messages area.
 */
using Ralbevel.ApplicationUtils;
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace SyreFen.ViewModels
{
	internal class SyreFenViewModel : Photomizer3.Common.NotifyPropertyChangedBase
	{           
		/// <summary>
		/// Volatile so that a thread reading it outside the lock sees a fully published instance.
		/// </summary>
		private static volatile SyreFenViewModel instance;

		private static object syncRoot = new Object();

		public static SyreFenViewModel Instance
		{
			get
			{
				if (instance == null)
				{
					lock (syncRoot)
					{
						// Checked again inside the lock because another thread may have created
						// the instance while this one waited.
						if (instance == null)
						{
							instance = new SyreFenViewModel();
						}
					}
				}
				return instance;
			}
		}

		private Visibility headerLogoVisibility;
		public Visibility HeaderLogoVisibility
		{
			get { return headerLogoVisibility; }
			set { headerLogoVisibility = value; }
		}
		private Visibility messagesVisibility;
		public Visibility MessagesVisibility
		{
			get { return messagesVisibility; }
			set { messagesVisibility = value; }
		}

		private BitmapImage headerLogo;

		public BitmapImage HeaderLogo
		{
			get { return headerLogo; }
			set { headerLogo = value; }
		}
	}
}
