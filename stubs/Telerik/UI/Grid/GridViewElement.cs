// Stand-in for Telerik UI for WinForms: the main element of a grid.
namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The element of a grid that holds its table (<see cref="TableElement"/>), its editor manager and its
    /// services (drag and drop).
    /// </summary>
    public class GridViewElement : LightVisualElement
    {
        private GridTableElement _tableElement;
        private RadGridView _grid;
        private GridViewEditManager _editorManager;
        private RadGridViewDragDropService _dragDropService;

        /// <summary>The table element that shows the rows.</summary>
        public GridTableElement TableElement => _tableElement;

        /// <summary>The grid control.</summary>
        public RadGridView GridControl => _grid;

        /// <summary>The master template.</summary>
        public MasterGridViewTemplate Template => _grid?.MasterTemplate;

        /// <summary>The grid's current row.</summary>
        public GridViewRowInfo CurrentRow => _grid?.CurrentRow;

        /// <summary>Opens and closes the cell editors.</summary>
        public GridViewEditManager EditorManager => _editorManager;

        /// <summary>
        /// Returns the grid's service of a type (the drag and drop service), or null.
        /// </summary>
        public T GetService<T>()
            where T : class
        {
            if (typeof(T).IsAssignableFrom(typeof(RadGridViewDragDropService)))
            {
                return (_dragDropService ?? (_dragDropService = new RadGridViewDragDropService(this))) as T;
            }

            return null;
        }

        /// <summary>Links the element to its grid.</summary>
        internal void Initialize(RadGridView grid)
        {
            _grid = grid;
            _editorManager = new GridViewEditManager(grid);
            _tableElement.SetGridViewElement(this);
        }

        /// <inheritdoc />
        protected override void CreateChildElements()
        {
            base.CreateChildElements();
            _tableElement = new GridTableElement();
            Children.Add(_tableElement);
        }
    }
}
