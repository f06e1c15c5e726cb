/// <summary>
/// Receives the ActionEvent of a data access when its answer arrives.
/// </summary>
public interface ActionListener
{
    void action(ActionEvent actionEvent);
}
