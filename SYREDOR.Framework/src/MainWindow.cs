using System;
using System.Windows.Forms;
using SYREDOR.Devices;
using SYREDOR.Framework.BusinessLogic;

namespace SYREDOR.Framework
{
    /// <summary>
    /// Callback shapes for adding or inserting a message line.
    /// </summary>
    delegate void AddMsgHandler(string msg);
    delegate void InsertMsgHandler(string msg, int pos);

    /// <summary>
    /// Главное окно: дерево проекта, меню устройств, подключение и список сообщений.
    /// </summary>
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Открытое главное окно
        /// </summary>
        public static MainWindow Instance { get; private set; }

        public MainWindow()
        {
            this.InitializeComponent();
            Instance = this;
            TreeManager.Tree = this._projectTree;
            TreeManager.AddProjectNode();
            MenuManager.AddDeviceItems(this._addDeviceButton);
            Log.AddMessage = this.AddMessage;
        }

        /// <summary>
        /// Выполняет действие в потоке главного окна
        /// </summary>
        public static void InvokeAction(Action action)
        {
            if (Instance.InvokeRequired)
            {
                Instance.Invoke(action);
            }
            else
            {
                action();
            }
        }

        #region [Сообщения]
        private void AddMessage(string msg)
        {
            InvokeAction(() => this._messageList.Items.Add(msg));
        }
        #endregion [Сообщения]

        #region [Обработчики]
        private void _connectButton_Click(object sender, EventArgs e)
        {
            MenuManager.MrClick();
        }

        /// <summary>
        /// Правый щелчок: меню устройства с пунктом удаления или меню добавления на узле проекта
        /// </summary>
        private void _projectTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            this._projectTree.SelectedNode = e.Node;
            ContextMenuStrip menu = null;
            if (NodeManager.IsDeviceNode(e.Node))
            {
                menu = MenuManager.AddDeleteItem(MenuManager.CreateDeviceNodeMenu(e));
            }
            else if (e.Node.Parent == null)
            {
                menu = new ContextMenuStrip();
                MenuManager.AddDeviceItems(menu);
            }
            menu?.Show(this._projectTree, e.Location);
        }

        /// <summary>
        /// Двойной щелчок по узлу формы открывает форму его устройства
        /// </summary>
        private void _projectTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Tag is Type && TreeManager.FindDevice(e.Node) != null)
            {
                FormManager.Open(e.Node);
            }
        }
        #endregion [Обработчики]
    }
}
