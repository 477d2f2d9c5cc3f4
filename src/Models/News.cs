/*
 * Holds a single-language news entry. Only the body text is nullable, so an entry may lack it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Cyronex.Volunteers.Phone.Models;

public class News
{
  public Guid Id { get; set; }
  public DateTime Datum { get; set; }
  public string Titel { get; set; }
  public string? Text { get; set; }
  public string Context { get; set; }
  public string Absendername { get; set; }
}
