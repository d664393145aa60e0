/*
 * Shows one banner ad at a time and falls back across ad networks when one fails. Show posts work
 * to the Dispatcher that sets m_show and then adds or removes the current network's control in
 * LayoutRoot. A network's AdRequestFailed event calls SwitchNetwork, which removes the failed
 * control and adds the next network's control. When the last network fails, the index wraps to the
 * first network and m_timer waits TimeoutInterval seconds before trying again, but only if the
 * view is still shown.
 */
using Microsoft.Advertising.Mobile.UI;
using Microsoft.Phone.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using Microsoft.Phone.Info;
using Inneractive.Ad;
using MobFox.Ads;

namespace HillClimbRacing {

	public partial class AdView : UserControl {
		/// <summary>
		/// The order of this list is the fallback order, and m_activeNetwork indexes into it.
		/// </summary>
		List<IAdNetwork> m_networks = new List<IAdNetwork>() {
		    new InnerActiveNetwork(),
			new MicrosoftAdNetwork(),
			new MobFoxNetwork()
		};

		int m_activeNetwork;
		Control m_activeAd;

		DispatcherTimer m_timer;
		bool m_show;

		public AdView() {
			InitializeComponent();

			m_timer = new DispatcherTimer();
			m_timer.Interval = TimeSpan.FromSeconds( Constants.TimeoutInterval );
			m_timer.Tick += (sender, args) => {
				m_timer.Stop();
				if( m_show) AddCurrent();
			};
		}

		/// <summary>
		/// The failed control is captured now and compared later, because by the time the
		/// Dispatcher runs this, Show(false) or another switch may have changed m_activeAd.
		/// </summary>
		void SwitchNetwork() {
			var failedAd = m_activeAd;
			Dispatcher.BeginInvoke( () => {
				// The failed ad was hidden or replaced in the meantime.
				if( m_activeAd != failedAd ) return;
				RemoveCurrent();

				// switch to next network
				if( ++m_activeNetwork >= m_networks.Count() ) {
					// With three networks, a failure at index 2 makes the index 3, so it wraps to
					// 0 and the retry is left to the timer tick.
					m_activeNetwork = 0;
					m_timer.Start();
				}
				else {
					AddCurrent();
				}
			} );
		}

		public void AddCurrent() {
			if( m_activeAd != null ) return; // prevent twice

			var network = m_networks[m_activeNetwork];
			// The handler is attached on each add and removed in RemoveCurrent, so only the
			// network whose control is on screen can trigger a switch.
			network.AdRequestFailed += SwitchNetwork;

			m_activeAd = network.LoadAd();
			LayoutRoot.Children.Add( m_activeAd );
		}



		public void RemoveCurrent() {
			if( m_activeAd == null ) return; // prevent twice

			var network = m_networks[m_activeNetwork];
			network.AdRequestFailed -= SwitchNetwork;

			LayoutRoot.Children.Remove( m_activeAd );
			m_activeAd = null;
		}

		public void Show( bool show ) {
			if( show) {
				Dispatcher.BeginInvoke( () => {
					m_show = true;
					AddCurrent();
				} );
			}
			else {
				Dispatcher.BeginInvoke( () => {
					RemoveCurrent();
					m_show = false;
					// Resetting here makes the next Show(true) start again from the first network.
					m_activeNetwork = 0;
				} );
			}
		}
	}
}
