#!/usr/bin/env bash
# Starts screen UID02129A: builds it, makes its SQLite database in App_Data when missing, and serves it with
# fastcgi-mono-server4 behind nginx, both on 127.0.0.1. Port: first argument, else $PORT, else 8080. Ctrl-C stops both.
set -euo pipefail
cd "$(dirname "$0")"
PORT="${1:-${PORT:-8080}}"
FCGI_PORT="${FCGI_PORT:-$((PORT + 1000))}"
ROOT="$PWD/src/Ixlelin.WEB.FENDEVIA/MAIN"
RUN="$PWD/.run"
dotnet build src -nologo -v q
mkdir -p "$ROOT/App_Data" "$RUN"
[ -f "$ROOT/App_Data/ixlelin.db" ] || cat stubs/framework.sql db/schema.sql db/data.sql | sqlite3 "$ROOT/App_Data/ixlelin.db"
cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/nginx.log;
events {}
http {
  access_log off;
  client_body_temp_path $RUN/body;
  fastcgi_temp_path $RUN/fastcgi;
  server {
    listen 127.0.0.1:$PORT;
    root $ROOT;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
  }
}
CONF
fastcgi-mono-server4 --applications=/:"$ROOT" --socket=tcp:127.0.0.1:"$FCGI_PORT" &
FCGI=$!
nginx -c "$RUN/nginx.conf" &
NGINX=$!
trap 'kill $NGINX $FCGI 2>/dev/null || true' EXIT
trap 'exit 0' INT TERM
echo "UID02129A: http://127.0.0.1:$PORT/www_up/UID02129A/UID02129A.aspx?ZZLiveBlock=LB-ADMIN"
wait
