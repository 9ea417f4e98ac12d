/*
 * Dialog that lists the devices currently online for one device type and preselects the addresses
 * passed in. On OK it writes the chosen addresses back into the public addressList for the caller
 * to read. The list is built in the Loaded handler from the monitor device service, so it shows
 * online state as of when the window opens. A single toggle button selects or clears every row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using model;

namespace frontend.Form.Monitor
{
	/// <summary>
	/// FormParameterListSelectAddress.xaml 的交互逻辑
	/// </summary>
	public partial class FormParameterListSelectAddress : Window
	{
		/// <summary>
		/// Holds the caller's addresses until OK, then the selection; after cancel it still holds
		/// the addresses passed in.
		/// </summary>
		public List<int?> addressList = new List<int?>();

		/// <summary>
		/// Records whether the last toggle selected all rows, which decides both the next action
		/// and the button label.
		/// </summary>
		private bool selectStatus;

		private DeviceTypeEnum deviceTypeEnum;

		/// <summary>
		/// The addresses are copied, so later changes to the caller's list do not reach this
		/// dialog.
		/// </summary>
		public FormParameterListSelectAddress(DeviceTypeEnum typeEnum, List<int> addressList)
		{
			deviceTypeEnum = typeEnum;
			foreach (int address in addressList)
			{
				this.addressList.Add(address);
			}

			InitializeComponent();
			button_ok.Click += Button_ok_Click;
			button_cancel.Click += Button_cancel_Click;
			Loaded += FormParameterListSelectAddress_Loaded;
			selectAll.Click += SelectAll_Click;
		}

		private void SelectAll_Click(object sender, RoutedEventArgs e)
		{
			if (selectStatus)
			{
				listView_Address.SelectedItems.Clear();
				selectAll.Content = TryFindResource("parList_txt_allSelete")?.ToString();
			}
			else
			{
				foreach (DeviceAddress item in listView_Address.Items)
				{
					listView_Address.SelectedItems.Add(item);
				}

				selectAll.Content = TryFindResource("parList_txt_allSeleteInvert")?.ToString();
			}

			selectStatus = !selectStatus;
		}

		private void FormParameterListSelectAddress_Loaded(object sender, RoutedEventArgs e)
		{
			List<DeviceAddress> list = new List<DeviceAddress>();
			// Any type other than ODU, IDU or Ms leaves the list empty.
			switch (deviceTypeEnum)
			{
				case DeviceTypeEnum.ODU:
				{
					List<int> oduOnLineLists = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnLineLists();
					foreach (int address in oduOnLineLists)
					{
						list.Add(new DeviceAddress
						{
							Address = address,
							Name = $"ODU-{address}"
						});
					}

					break;
				}
				case DeviceTypeEnum.IDU:
				{
					List<model.OnLineIdu> iduOnLineLists_Practical = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduOnLineLists_Practical();
					// A null service result is treated as no online devices.
					List<int> iduAddresses = ((iduOnLineLists_Practical != null) ? iduOnLineLists_Practical.Select((model.OnLineIdu s) => s.Address).ToList() : null) ?? new List<int>();
					foreach (int address2 in iduAddresses)
					{
						list.Add(new DeviceAddress
						{
							Address = address2,
							Name = $"IDU-{address2}"
						});
					}

					break;
				}
				case DeviceTypeEnum.Ms:
				{
					List<int> msOnLineLists_Practical = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMsOnLineLists_Practical();
					List<int> msAddresses = ((msOnLineLists_Practical != null) ? msOnLineLists_Practical.Select((int s) => s).ToList() : null) ?? new List<int>();
					foreach (int address3 in msAddresses)
					{
						list.Add(new DeviceAddress
						{
							Address = address3,
							Name = $"Device-{address3}"
						});
					}

					// For Ms, the CD addresses are added after the Ms ones under the same Device-
					// naming, so one dialog covers both groups.
					List<int> cDOnLineLists_Practical = handler.MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetCDOnLineLists_Practical();
					List<int> cdAddresses = ((cDOnLineLists_Practical != null) ? cDOnLineLists_Practical.Select((int s) => s).ToList() : null) ?? new List<int>();
					foreach (int address4 in cdAddresses)
					{
						list.Add(new DeviceAddress
						{
							Address = address4,
							Name = $"Device-{address4}"
						});
					}

					break;
				}
			}

			listView_Address.ItemsSource = list;
			DeviceAddress deviceAddress = new DeviceAddress();
			foreach (int? item in addressList)
			{
				int addr = item.Value;
				// Each preset address is matched to the first row with an equal Address. The
				// values come from ints, so reading Value never fails.
				deviceAddress = list.FirstOrDefault((DeviceAddress w) => w.Address.Equals(addr));
				listView_Address.SelectedItems.Add(deviceAddress);
			}
		}

		private void Button_ok_Click(object sender, RoutedEventArgs e)
		{
			// The list is rebuilt from the selection in the order SelectedItems holds it, which
			// replaces the preset addresses.
			addressList.Clear();
			foreach (DeviceAddress selectedItem in listView_Address.SelectedItems)
			{
				addressList.Add(selectedItem.Address);
			}

			base.DialogResult = true;
			Close();
		}

		private void Button_cancel_Click(object sender, RoutedEventArgs e)
		{
			base.DialogResult = false;
			Close();
		}
	}

	/// <summary>
	/// Row item for the address list: Name is the display text built from the device type and
	/// address, and Address is the value returned to the caller.
	/// </summary>
	public class DeviceAddress
	{
		public string Name { get; set; }

		public int Address { get; set; }
	}
}
