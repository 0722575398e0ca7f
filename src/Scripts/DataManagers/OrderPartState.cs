//Etat d'une part de moto (par moto et par type de part) dans le menu Order Parts
//OrderPart : aucune part en cours, le joueur peut en commander une
//PartOrdered : la part est commandée, elle arrivera à la fin du cooldown
//Stored : la part est arrivée et rangée dans le stock
public enum OrderPartState
{
	OrderPart,
	PartOrdered,
	Stored
}
