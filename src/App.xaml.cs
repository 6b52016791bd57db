using System.Windows;

namespace EnhancedPowerManagementDisableTool {
	public partial class App : Application {
	}
}
