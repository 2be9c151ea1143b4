/*
 * A token paired with its title, compared by value as a record.
 */
namespace RalleTia.App.ViewModels;

public sealed record TokenChoice(string Token, string Title);
