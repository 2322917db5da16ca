/// <summary>
/// A plain enum of two members, valued 0 and 1 in declaration order.
/// </summary>
public enum AppType {
    GooglePlay_iOsFree,
    Amazon_iOsFull
};
