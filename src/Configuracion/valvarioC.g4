// Script language of the controller. valvarioCListener reads the children of each labelled
// alternative by fixed index, so the element order of every alternative is part of the contract.
grammar valvarioC;

program
    : (declaration | queryDeclaration | statement)* EOF
    ;

declaration
    : 'const' NAME '=' number ';'                                           #CONSTDEC_NUMBER
    | storage? classDef? typeDef varDeclList ';'                             #VARDEC
    | storage? classDef? typeDef NAME array ';'                              #VARDEC_ARRAY
    | storage? classDef? typeDef NAME '=' number ';'                         #VARINIT_NUMBER
    | storage? classDef? typeDef NAME '=' NAME ';'                           #VARINIT_CONST
    | storage? classDef? typeDef NAME array '=' '{' paramList '}' ';'        #VARINIT_ARRAY
    | 'alias' NAME 'as' NAME array? ';'                                      #VARDEC_ALIAS
    | 'alias' NAME 'as' NAME array? '.' (NAME | INTEGER) ';'                 #VARDEC_ALIAS_BIT
    | 'slave' '(' paramList ')' ';'                                          #SLAVEDEC
    ;

varDeclList
    : NAME                                                                   #VARDECLIST_SINGLE
    | NAME ',' varDeclList                                                   #VARDECLIST_MULT
    ;

number
    : (INTEGER | FLOAT | HEX)                                                #NUMBER_EXPRESSION
    | '-' (INTEGER | FLOAT | HEX)                                            #NEGATIVE_NUMBER_EXPRESSION
    ;

array
    : '[' INTEGER ']'                                                        #ARRAY_1D_LITERAL
    | '[' NAME ']'                                                           #ARRAY_1D_CONSTANT
    | '[' INTEGER ',' INTEGER ']'                                            #ARRAY_2D_LITERAL_LITERAL
    | '[' NAME ',' NAME ']'                                                  #ARRAY_2D_CONSTANT_CONSTANT
    | '[' INTEGER ',' NAME ']'                                               #ARRAY_2D_LITERAL_CONSTANT
    | '[' NAME ',' INTEGER ']'                                               #ARRAY_2D_CONSTANT_LITERAL
    ;

storage
    : 'static'                                                               #STORAGE
    ;

classDef
    : ('telemetry' | 'attribute' | 'shared' | 'calendar')                    #CLASS_DEF
    ;

typeDef
    : ('int' | 'uint' | 'long' | 'ulong' | 'float')                          #TYPE_DEF
    ;

queryDeclaration
    : storage? classDef? typeDef NAME '=' 'query' '(' paramList ')' ';'       #QUERYDEC
    | storage? classDef? typeDef NAME array '=' 'query' '(' paramList ')' ';' #QUERYDEC_ARRAY
    ;

constParam
    : '-'? (INTEGER | FLOAT | HEX)
    | NAME
    | STRING
    ;

paramList
    : constParam (',' constParam)*
    ;

assignment
    : NAME '=' expression1                                                   #ASSIGNMENT_VAR
    | NAME ('+' | '-' | '*' | '/' | '%' | '&' | '|' | '^') '=' expression1   #ASSIGNMENT_COMPOUND_VAR
    | NAME '.' INTEGER '=' expression1                                       #ASSIGNMENT_VARBIT
    | NAME '[' expression1 ']' '=' expression2                               #ASSIGNMENT_ARRAY
    | NAME '[' expression1 ']' ('+' | '-' | '*' | '/' | '%' | '&' | '|' | '^') '=' expression2   #ASSIGNMENT_COMPOUND_ARRAY
    | NAME '[' expression1 ',' expression2 ']' '=' expression3               #ASSIGNMENT_ARRAY2D
    | NAME '[' expression1 ',' expression2 ']' ('+' | '-' | '*' | '/' | '%' | '&' | '|' | '^') '=' expression3   #ASSIGNMENT_COMPOUND_ARRAY2D
    | NAME '[' expression1 ']' '.' INTEGER '=' expression2                   #ASSIGNMENT_ARRAYBIT
    | NAME '[' expression1 ',' expression2 ']' '.' INTEGER '=' expression3   #ASSIGNMENT_ARRAYBIT2D
    | increment                                                              #ASSIGNMENT_INCREMENT
    ;

// Separate rules: the listener collects the code of each into its own buffer.
expression1
    : orExpression                                                           #EXPRESSION1
    ;

expression2
    : orExpression                                                           #EXPRESSION2
    ;

expression3
    : orExpression                                                           #EXPRESSION3
    ;

orExpression
    : andExpression                                                          #OR_EXPRESSION_EMPTY
    | orExpression '||' andExpression                                        #OR_EXPRESSION
    ;

andExpression
    : binorExpression                                                        #AND_EXPRESSION_EMPTY
    | andExpression '&&' binorExpression                                     #AND_EXPRESSION
    ;

binorExpression
    : binorExpression '|' binexorExpression                                  #BINOR_EXPRESSION
    | binexorExpression                                                      #BINOR_EXPRESSION_EMPTY
    ;

binexorExpression
    : binexorExpression '^' binandExpression                                 #BINEXOR_EXPRESSION
    | binandExpression                                                       #BINEXOR_EXPRESSION_EMPTY
    ;

binandExpression
    : eqExpression                                                           #BINAND_EXPRESSION_EMPTY
    | binandExpression '&' eqExpression                                      #BINAND_EXPRESSION
    ;

eqExpression
    : eqExpression '!=' compareExpression                                    #NEQ_EXPRESSION
    | eqExpression '==' compareExpression                                    #EQ_EXPRESSION
    | compareExpression                                                      #EQ_EXPRESSION_EMPTY
    ;

compareExpression
    : compareExpression '>' addExpression                                    #COMPARE_GT_EXPRESSION
    | addExpression                                                          #COMPARE_EXPRESSION_EMPTY
    | compareExpression '<' addExpression                                    #COMPARE_LT_EXPRESSION
    | compareExpression '<=' addExpression                                   #COMPARE_LTE_EXPRESSION
    | compareExpression '>=' addExpression                                   #COMPARE_GTE_EXPRESSION
    ;

addExpression
    : multExpression                                                         #ADD_EXIT
    | addExpression '+' multExpression                                       #ADD_EXPRESSION
    | addExpression '-' multExpression                                       #SUB_EXPRESSION
    ;

multExpression
    : multExpression '*' unaryExpression                                     #MULT_EXPRESSION
    | multExpression '/' unaryExpression                                     #DIV_EXPRESSION
    | unaryExpression                                                        #MULT_EXIT
    | multExpression '%' unaryExpression                                     #MOD_EXPRESSION
    ;

unaryExpression
    : '!' unaryExpression                                                    #UNARY_NOT_EXPRESSION
    | '~' unaryExpression                                                    #UNARY_NEG_EXPRESSION
    | '-' unaryExpression                                                    #UNARY_MINUS_EXPRESSION
    | valueExpression                                                        #UNARY_EXPRESSION_EMPTY
    ;

valueExpression
    : NAME                                                                   #VALUE_EXPRESSION_VAR
    | NAME '[' expression1 ']'                                               #VALUE_EXPRESSION_ARRAY
    | NAME '[' expression1 ',' expression2 ']'                               #VALUE_EXPRESSION_ARRAY2D
    | NAME '.' INTEGER                                                       #VALUE_EXPRESSION_VARBIT
    | NAME '[' expression1 ']' '.' INTEGER                                   #VALUE_EXPRESSION_ARRAYBIT
    | function                                                               #VALUE_EXPRESSION_FUNCTION
    | '(' orExpression ')'                                                   #VALUE_EXPRESSION_EXPRESSION
    | number                                                                 #VALUE_EXPRESSION_NUMBER
    | increment                                                              #VALUE_EXPRESSION_INCREMENT
    ;

increment
    : NAME ('++' | '--')                                                     #VAR_POST_INCREMENT
    | NAME '[' expression1 ']' ('++' | '--')                                 #ARRAY_POST_INCREMENT
    | NAME '[' expression1 ',' expression2 ']' ('++' | '--')                 #ARRAY2D_POST_INCREMENT
    | ('++' | '--') NAME                                                     #VAR_PRE_INCREMENT
    | ('++' | '--') NAME '[' expression1 ']'                                 #ARRAY_PRE_INCREMENT
    | ('++' | '--') NAME '[' expression1 ',' expression2 ']'                 #ARRAY2D_PRE_INCREMENT
    ;

statement
    : assignment ';'
    | functionStatement
    | ifStatement
    | whileStatement
    | forStatement
    | taskStatement
    | block
    ;

functionStatement
    : function ';'                                                           #FUNCTION_STATEMENT
    ;

function
    : NAME '(' functionParams ')'                                            #FUNCTION
    ;

functionParams
    : functionParameter                                                      #FUNCTION_PARAM_SINGLE
    | functionParameter ',' functionParams                                   #FUNCTION_PARAM_LIST
    |                                                                        #FUNCTION_PARAM_EMPTY
    ;

functionParameter
    : expression1                                                            #FUNCTION_PARAMETER
    ;

// Without-else first: the dangling else then binds to the innermost if.
ifStatement
    : 'if' '(' ifExpressionWithoutElse ')' thenStatementWithoutElse                                  #IF_STATEMENT_WITHOUT_ELSE
    | 'if' '(' ifExpressionWithElse ')' thenStatementWithElse 'else' elseStatement                   #IF_STATEMENT_WITH_ELSE
    ;

ifExpressionWithoutElse
    : expression1                                                            #IF_EXPRESSION_WITHOUT_ELSE
    ;

thenStatementWithoutElse
    : statement                                                              #THEN_STATEMENT_WITHOUT_ELSE
    ;

ifExpressionWithElse
    : expression1                                                            #IF_EXPRESSION_WITH_ELSE
    ;

thenStatementWithElse
    : statement                                                              #THEN_STATEMENT_WITH_ELSE
    ;

elseStatement
    : statement                                                              #ELSE_STATEMENT
    ;

whileStatement
    : 'while' '(' whileExpression ')' whileThenStatement
    ;

whileExpression
    : expression1                                                            #WHILE_EXPRESSION
    ;

whileThenStatement
    : statement                                                              #WHILE_THEN_STATEMENT
    ;

forStatement
    : 'for' '(' forAssignment ';' forExpression ';' forUpdate ')' forThenStatement
    ;

forAssignment
    : assignment                                                             #FOR_ASSIGNMENT
    ;

forExpression
    : expression1                                                            #FOR_EXPRESSION
    ;

forUpdate
    : assignment                                                             #FOR_UPDATE
    ;

forThenStatement
    : statement                                                              #FOR_THEN_STATEMENT
    ;

taskStatement
    : 'task' block                                                           #TASK_STATEMENT
    ;

block
    : '{' statement* '}'                                                     #BlockStatement
    ;

NAME
    : [a-zA-Z_] [a-zA-Z_0-9]*
    ;

HEX
    : '0x' [0-9a-fA-F]+
    ;

FLOAT
    : [0-9]+ '.' [0-9]+
    ;

INTEGER
    : [0-9]+
    ;

// The quotes are dropped: slave parameters are read from the token text.
STRING
    : '"' ~["\r\n]* '"' { Text = Text.Substring(1, Text.Length - 2); }
    ;

LINE_COMMENT
    : '//' ~[\r\n]* -> skip
    ;

BLOCK_COMMENT
    : '/*' .*? '*/' -> skip
    ;

WS
    : [ \t\r\n]+ -> skip
    ;

// Any other character reaches the parser, which reports it in the results grid.
ERROR_CHAR
    : .
    ;
